using Prism.Mvvm;

namespace WelraVo.Cadastro.ViewModel
{
    /// <summary>
    /// BindableBase with the validation or error message that each form shows; "" clears it.
    /// </summary>
    public class BindableBaseErros : BindableBase
    {
        private string erros;

        public string Erros
        {
            get { return erros; }
            set { SetProperty(ref erros, value); }
        }
    }
}
