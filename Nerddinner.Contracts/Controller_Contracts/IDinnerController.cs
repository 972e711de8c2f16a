using MVC4WPF;
using Nerddinner.CommonDataModel;
using Nerddinner.Contracts.Model_Contracts;

namespace Nerddinner.Contracts.Controller_Contracts
{
    /// <summary>
    /// The dinner controller: loads the dinners of the user set on it.
    /// </summary>
    public interface IDinnerController : IWPFControllerUserControl, IWPFControllerModel<IDinnerModel>
    {
        void SetUser(User user);
        void ClearUser();
    }
}
