// Stand-in for ReactiveUI.AndroidSupport, which ReactiveUI 20 no longer ships: a fragment
// activity that is a ReactiveUI IReactiveObject, so RaiseAndSetIfChanged works on it.
using System.ComponentModel;
using AndroidX.Fragment.App;

namespace ReactiveUI.AndroidSupport
{
    public class ReactiveFragmentActivity : FragmentActivity, IReactiveObject
    {
        public event PropertyChangingEventHandler PropertyChanging;
        public event PropertyChangedEventHandler PropertyChanged;

        public void RaisePropertyChanging(PropertyChangingEventArgs args) => PropertyChanging?.Invoke(this, args);
        public void RaisePropertyChanged(PropertyChangedEventArgs args) => PropertyChanged?.Invoke(this, args);
    }
}
