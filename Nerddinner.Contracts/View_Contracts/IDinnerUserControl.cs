using System;
using MVC4WPF;
using Nerddinner.CommonDataModel;
using Nerddinner.Contracts.EventArguments;
using Nerddinner.Contracts.Property_Bags;

namespace Nerddinner.Contracts.View_Contracts
{
    /// <summary>
    /// The dinner panel: lists dinners and raises the user's dinner requests.
    /// </summary>
    public interface IDinnerUserControl : IWPFViewUserControl, IViewPropertyBag<DinnerUserControlPropertyBag>
    {
        event EventHandler Search;
        event EventHandler<CustomEventArgs<Dinner>> NewDinner;
        event EventHandler<CustomEventArgs<Dinner>> SaveDinner;
        event EventHandler<CustomEventArgs<Dinner>> SelectDinner;
        event EventHandler<CustomEventArgs<Dinner>> DeleteDinner;
        event EventHandler<RsvpEventArgs> Rsvp;

        /// <summary>
        /// Shows the buttons that apply to the current user and the selected dinner.
        /// </summary>
        void SetButtonVisibilities();
    }
}
