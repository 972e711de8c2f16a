using MVC4WPF.Automation.Wizards;

namespace MVC4WPF.Automation.Data
{
    /// <summary>
    /// Enum used for specific item types in an MVC project
    /// </summary>
    [System.Serializable]
    public enum MVCItemType
    {
        /// <summary>
        /// Property Bag Template
        /// </summary>
        PropertyBag,

        /// <summary>
        /// Each view kind comes in contract, view, controller contract and controller forms, kept
        /// in the same Window, Page, UserControl order.
        /// </summary>
        ViewWindowContract,
        ViewPageContract,
        ViewUserControlContract,

        ViewWindow,
        ViewPage,
        ViewUserControl,

        WindowControllerContract,
        PageControllerContract,
        UserControlControllerContract,

        WindowController,
        PageController,
        UserControlController,

        /// <summary>
        /// Serializable, so renaming or reordering members changes stored values.
        /// </summary>
        ModelContract,
        Model
    }
}
