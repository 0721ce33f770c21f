using MvvmHelpers;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace ALLATIX.PelsaRix.Models
{
    /// <summary>INotifyPropertyChangedのMvvmHelpers実装クラス</summary>
    public class BaseDataObject : ObservableObject
    {
        
    }
}
