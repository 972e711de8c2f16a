using System;
using MVC4WPF;

namespace $rootnamespace$
{
    /// <summary>
    /// Contract $safeitemname$
    /// </summary>
    public interface $safeitemname$ : $ContractBaseType$$PropertyBagInterface$
    {
    }
}
