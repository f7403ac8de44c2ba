/*
 * Row that wraps one logged Error, where IsContent is false when no error is held. Clicking the
 * row asks the navigator to open the DisplayLog view.
 */
using Selvolia.Medical.AlbuSoinsV2.Objects;

namespace Selvolia.Medical.AlbuSoins.App
{
    public class DisplayLogsItem
	{
        public DisplayLogsItem(Error _errorLog)
		{
			ErrorLog = _errorLog;
		}

        public Error ErrorLog { get; set; }

		public bool IsContent
		{
			get
			{
				return ErrorLog != null;
			}
		}

		public void OnClick(DisplayLogsViewModel _vm)
		{
            Factory.Singleton.Navigator.StartView(eViewKind.DisplayLog, false, false, true, true);
		}
    }
}
