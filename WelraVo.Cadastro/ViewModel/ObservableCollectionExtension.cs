/*
 * SafeClear empties a collection by removing index 0 repeatedly, raising one Remove notification
 * per item instead of Clear's single Reset.
 */
using System.Collections.ObjectModel;
using System.Linq;

namespace WelraVo.Cadastro.ViewModel
{
    public static class ObservableCollectionExtension
    {
        public static void SafeClear<T>(this ObservableCollection<T> observableCollection)
        {
            while (observableCollection.Any())
            {
                observableCollection.RemoveAt(0);
            }
        }
    }
}
