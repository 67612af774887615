using System;
using System.Windows.Input;

namespace CadApiHelper
{
    namespace Test.Ui
    {
        // The class is implemented the ICommand inteface. 
        public class RelayCommand<T> : ICommand
        {
            #region Constructors

            public RelayCommand(Action<T> targetExecuteMethod)
            {
                this.targetExecuteMethod = targetExecuteMethod;
            }

            /// <summary>
            /// The parameterless action runs whatever the parameter.
            /// </summary>
            public RelayCommand(Action parameterlessExecuteMethod)
            {
                this.parameterlessExecuteMethod = parameterlessExecuteMethod;
            }

            public RelayCommand(Action<T> targetExecuteMethod, Func<T, bool> targetCanExecuteMethod)
                : this(targetExecuteMethod)
            {
                this.targetCanExecuteMethod = targetCanExecuteMethod;
            }

            #endregion

            #region Members

            public event EventHandler CanExecuteChanged = delegate { };

            private Action parameterlessExecuteMethod;

            private Func<T, bool> targetCanExecuteMethod;

            private Action<T> targetExecuteMethod;

            #endregion
            #region ICommand Members

            /// <summary>
            /// The parameter is cast straight to T, so a null or mismatched parameter throws when T
            /// is a value type or another type.
            /// </summary>
            public bool CanExecute(object parameter)
            {
                if (this.targetCanExecuteMethod != null)
                {
                    return this.targetCanExecuteMethod((T)parameter);
                }

                if (this.targetExecuteMethod != null || this.parameterlessExecuteMethod != null)
                {
                    return true;
                }

                return false;
            }

            // Beware - should use weak references if command instance lifetime 
            //        is longer than lifetime of UI objects that get hooked up to command 

            // Prism commands solve this in their implementation

            public void Execute(object parameter)
            {
                // Same cast as CanExecute; the parameter must be a T or null for a reference T.
                if (this.targetExecuteMethod != null)
                {
                    this.targetExecuteMethod((T)parameter);
                }
                this.parameterlessExecuteMethod?.Invoke();
            }

            public void RaiseCanExecuteChanged()
            {
                this.CanExecuteChanged(this, EventArgs.Empty);
            }

            #endregion
        }
    }
}
