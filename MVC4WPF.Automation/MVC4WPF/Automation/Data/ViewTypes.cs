namespace MVC4WPF.Automation.Data
{
  /// <summary>
  /// View Types WPF provides us with
  /// </summary>
  [System.Serializable]
  public enum ViewTypes
  {
    /// <summary>
    /// Same order as the view groups in MVCItemType; keep the two in step.
    /// </summary>
    Window,
    Page,
    UserControl
  }
}
