using System;
using System.ComponentModel;

namespace MVC4WPF
{
    /// <summary>
    /// Contract every model implements: configuration, change notification and release.
    /// </summary>
    public interface IModel : IDisposable, INotifyPropertyChanged, INotifyPropertyChanging
    {
        /// <summary>
        /// Initial model configuration.
        /// </summary>
        void ConfigureModel();
    }

    /// <summary>
    /// A controller that works with a model through the model's contract.
    /// </summary>
    /// <typeparam name="T">The model contract, derived from IModel.</typeparam>
    public interface IWPFControllerModel<T> where T : IModel
    {
        T ModelContract { get; set; }
    }
}
