using System;
using System.IO;
namespace Selvolia.Mobile.Common.Core {
	/// <summary>
	/// ReportItem class allows to take screenshots of parts of the app
	/// This can be useful to share some quick documentation about the app's ergonomy and to help automating some tests
	/// </summary>
	public class TextReportItem : ReportItem {
		/// <summary>
		/// Sets neither IsSection nor IsButton, so consumers treat it as a text cell with a title
		/// and detail.
		/// </summary>
		public TextReportItem(int _order, string _sectionTitle, string _cellTitle, string _detailText) : base(_order, _sectionTitle, _cellTitle, _detailText) {
		}
	}

	public class ButtonReportItem : ReportItem {
		/// <summary>
		/// The button label is stored in CellTitle with no detail text; IsButton tells consumers to
		/// wire OnClick.
		/// </summary>
		public ButtonReportItem(int _order, string _sectionTitle, string _buttonTitle, Action _onClick) : base(_order, _sectionTitle, _buttonTitle, null, _onClick) {
			IsButton = true;
		}
	}

	public class SectionReportItem : ReportItem {
		/// <summary>
		/// Carries only order and section title; IsSection marks it as a header, not a cell.
		/// </summary>
		public SectionReportItem(int _order, string _sectionTitle) : base(_order, _sectionTitle) {
			IsSection = true;
		}
	}

	public class ReportItem {
		/// <summary>
		/// Protected so items are built through the subclasses, each of which sets at most one of
		/// IsSection and IsButton.
		/// </summary>
		protected ReportItem(int _order, string _sectionTitle, string _cellTitle = null, string _detailText = null, Action _onClick = null) {
			Order = _order;
			SectionTitle = _sectionTitle;
			CellTitle = _cellTitle;
			DetailText = _detailText;
			OnClick = _onClick;

		}
		/// <summary>
		/// the order given to the item in the list . Helps to sort the items
		/// </summary>
		public int Order { get; set; }
		/// <summary>
		/// the text of the header of the UITableView
		/// </summary>
		public string SectionTitle { get; set; }
		/// <summary>
		/// The text of the cell in a ui or text view element
		/// </summary>
		public string CellTitle { get; set; }
		/// <summary>
		/// The detail text of the cell in a binary element
		/// </summary>
		public string DetailText { get; set; }
		/// <summary>
		/// The click action to perform on a button element
		/// </summary>
		public Action OnClick { get; set; }
		public bool IsSection { get; set; }
		public bool IsButton { get; set; }

	}
	public class PhotoItem {
		/// <summary>
		/// Path is optional and defaults to null.
		/// </summary>
		public PhotoItem(eAddPhotoRowtype _type , string _path = null) {
			Type = _type;
			Path = _path;
		}

		public eAddPhotoRowtype Type { get; set; }
		public string Path { get; set; }

	}

}
