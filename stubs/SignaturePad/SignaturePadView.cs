// Stand-in for the SignaturePad control (Xamarin.Controls.SignaturePadView): there is no touch
// screen here. The app's portable code only names the type; the Android layer adds what it draws.
namespace Xamarin.Controls
{
    public class SignaturePadView
    {
    }
}
