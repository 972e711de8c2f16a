using MVC4WPF;

namespace $rootnamespace$
{
    /// <summary>
    /// Property bag $safeitemname$
    /// </summary>
    public class $safeitemname$ : $BaseType$
    {
    }
}
