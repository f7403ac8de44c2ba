#pragma warning disable 1591

namespace Selvolia.Medical.AlbuSoins.App.Droid.Albus {
	
	
	public partial class Resource {
		
		public partial class Style {
			
			static Style() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Style() {
			}
		}
		
		public partial class Xml {
			
			// aapt resource value: 0x7f080000
			public const int file_paths = 2131230720;
			
			// aapt resource value: 0x7f080001
			public const int xamarin_essentials_fileprovider_file_paths = 2131230721;
			
			static Xml() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Xml() {
			}
		}
	}
}
#pragma warning restore 1591
