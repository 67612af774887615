/*
 * Abstracts a window for view models: title, result, show, modal show and close, plus the cursor
 * and visibility it shares with user controls.
 */
using System.Windows;
using System.Windows.Input;

namespace WelraVo.Cadastro.Interfaces
{
    public interface IDialogService : IUserControlService
    {
        bool? DialogResult { get; set; }

        string Title { get; set; }

        void Close();

        void Show();

        bool? ShowDialog();
    }

    public interface IUserControlService
    {
        Cursor Cursor { get; set; }

        Visibility Visibility { get; set; }
    }
}
