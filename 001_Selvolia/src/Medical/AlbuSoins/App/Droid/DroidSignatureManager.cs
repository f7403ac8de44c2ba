/*
 * Saves a drawn signature as a PNG of black strokes on white and returns its id, or returns null
 * without saving when the pad is blank.
 */
using Selvolia.Medical.AlbuSoinsV2.Objects;
using System;

namespace Selvolia.Medical.AlbuSoins.App.Droid
{
    public class DroidSignatureManager : SignatureManager
    {
        public DroidSignatureManager(Factory _factory) : base(_factory)
        {
        }
        public override Guid? SaveSignature(Xamarin.Controls.SignaturePadView _signature)
        {
            if (_signature.IsBlank)
                return null;
            // The async image export runs on a thread-pool task and is waited on, so the method
            // returns synchronously.
            return ASSignatureHelper.SaveSignature(System.Threading.Tasks.Task.Run(() => _signature.GetImageStreamAsync(Xamarin.Controls.SignatureImageFormat.Png, Android.Graphics.Color.Black, Android.Graphics.Color.White)).Result);
        }
    }
}
