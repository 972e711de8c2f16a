/*
 * Picks the bitmap a dialog shows for an MVCItemType. All contract kinds share one image, view
 * kinds share another and controller kinds a third, while model and property bag each get their
 * own.
 */
namespace MVC4WPF.Automation.Dialog
{
    using System.Drawing;
    using MVC4WPF.Automation.Data;
    using MVC4WPF.Automation.Properties;

    public static class DialogGraphics
	{
		public static Bitmap MVCItemGraphic(MVCItemType itemType)
		{
			// Stays null for any MVCItemType value without a case below, so callers can get null
			// back.
			Bitmap returnItem = null;

			switch (itemType)
			{
				case (MVCItemType.PropertyBag):
					returnItem = Resources.RecycleBin;
					break;
				// Each of the seven contract cases in this switch returns the same Contract image.
				case (MVCItemType.ViewWindowContract):
					returnItem = Resources.Contract;
					break;
				case (MVCItemType.ViewPageContract):
					returnItem = Resources.Contract;
					break;
				case (MVCItemType.ViewUserControlContract):
					returnItem = Resources.Contract;
					break;
				// The three view kinds fall through to one assignment, as the three controller
				// kinds do further down.
				case (MVCItemType.ViewWindow):
				case (MVCItemType.ViewPage):
				case (MVCItemType.ViewUserControl):
					returnItem = Resources.XAML_file;
					break;
				case (MVCItemType.WindowControllerContract):
					returnItem = Resources.Contract;
					break;
				case (MVCItemType.PageControllerContract):
					returnItem = Resources.Contract;
					break;
				case (MVCItemType.UserControlControllerContract):
					returnItem = Resources.Contract;
					break;
				case (MVCItemType.WindowController):
				case (MVCItemType.PageController):
				case (MVCItemType.UserControlController):
					returnItem = Resources.Gear;
					break;
				case (MVCItemType.ModelContract):
					returnItem = Resources.Contract;
					break;
				case (MVCItemType.Model):
					returnItem = Resources.VPN;
					break;
			}

			return returnItem;
		}
	}
}
