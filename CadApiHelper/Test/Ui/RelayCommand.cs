using System;
using System.Windows.Input;

namespace CadApiHelper
{
    namespace Test.Ui
    {
        // The class is implemented the ICommand inteface.
        public class RelayCommand : ICommand
        {
            #region Members

            /// <summary>
            /// Starts with an empty delegate, so raising it needs no null check even with no
            /// subscribers.
            /// </summary>
            public event EventHandler CanExecuteChanged = delegate { };

            private Func<bool> targetCanExecuteMethod;

            private Action targetExecuteMethod;

            #endregion

            #region Constructors

            public RelayCommand(Action targetExecuteMethod)
            {
                this.targetExecuteMethod = targetExecuteMethod;
            }

            public RelayCommand(Action targetExecuteMethod, Func<bool> targetCanExecuteMethod)
                : this(targetExecuteMethod)
            {
                this.targetCanExecuteMethod = targetCanExecuteMethod;
            }

            #endregion

            #region ICommand Members

            /// <summary>
            /// With no predicate, the command can run whenever an action is set; with neither set,
            /// it reports false.
            /// </summary>
            public bool CanExecute(object parameter)
            {
                if (this.targetCanExecuteMethod != null)
                {
                    return this.targetCanExecuteMethod();
                }

                if (this.targetExecuteMethod != null)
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
                // A command built with a null action does nothing on Execute instead of throwing.
                if (this.targetExecuteMethod != null)
                {
                    this.targetExecuteMethod();
                }
            }

            /// <summary>
            /// Call after state that the predicate reads changes; WPF does not poll CanExecute for
            /// this command.
            /// </summary>
            public void RaiseCanExecuteChanged()
            {
                this.CanExecuteChanged(this, EventArgs.Empty);
            }
            #endregion
        }
    }
}
