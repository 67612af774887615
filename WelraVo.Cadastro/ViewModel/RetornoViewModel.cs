/*
 * Holds a single bindable Texto; SetProperty raises a change notification only when the new value
 * differs.
 */
using Prism.Mvvm;

namespace WelraVo.Cadastro.ViewModel
{
    public class RetornoViewModel : BindableBase
    {
        public RetornoViewModel()
        {

        }

        private string texto;

        public string Texto
        {
            get { return texto; }
            set { SetProperty(ref texto, value); }
        }

    }
}
