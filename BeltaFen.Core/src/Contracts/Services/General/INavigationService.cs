using System;
using System.Threading.Tasks;
using BeltaFen.Core.ViewModels.Base;

namespace BeltaFen.Core.Contracts.Services.General
{
    /// <summary>
    /// Define methods that a navigation service needs to implement
    /// </summary>
    public interface INavigationService
    {
        /// <summary>
        /// Initialize the <see cref="INavigationService" />
        /// </summary>
        Task InitializeAsync();

        /// <summary>
        /// Navigate to a ViewModel
        /// </summary>
        /// <typeparam name="TViewModel">Root ViewModel type to navigate to</typeparam>
        Task NavigateToAsync<TViewModel>() where TViewModel : ViewModelBase;

        /// <summary>
        /// Navigate to a ViewModel
        /// </summary>
        /// <typeparam name="TViewModel">Root ViewModel type to navigate to</typeparam>
        /// <param name="parameter">Navigation parameter</param>
        Task NavigateToAsync<TViewModel>(object parameter) where TViewModel : ViewModelBase;

        /// <summary>
        /// Navigate to a ViewModel given a stack node
        /// </summary>
        /// <param name="viewModelType">stack node type to navigate to</param>
        Task NavigateToAsync(Type viewModelType);

        /// <summary>
        /// Clears navigation backstack
        /// </summary>
        Task ClearBackStack();

        /// <summary>
        /// Navigate to a ViewModel given a stack node
        /// </summary>
        /// <param name="viewModelType">stack node type to navigate to</param>
        /// <param name="parameter">Navigation parameter</param>
        Task NavigateToAsync(Type viewModelType, object parameter);

        /// <summary>
        /// Navigate back one page
        /// </summary>
        Task NavigateBackAsync();

        /// <summary>
        /// Remove last page from the back stack.
        /// </summary>
        Task RemoveLastFromBackStackAsync();

        /// <summary>
        /// Pops to stack root
        /// </summary>
        Task PopToRootAsync();
        /// <summary>
        /// Returns a Type, not a view model. The Type-based NavigateToAsync overloads lack the
        /// compile-time ViewModelBase constraint the generic ones have.
        /// </summary>
        Type GetTopViewType();
    }
}
