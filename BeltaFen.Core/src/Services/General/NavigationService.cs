/*
 * Maps view-model types to page types and moves the app between pages. It creates the page with
 * Activator, places it, then calls its view model's InitializeAsync with the navigation parameter.
 * Where a page goes depends on its type. Splash, main and the login and registration-flow pages
 * replace Application.MainPage, while other pages either push onto or replace the Detail
 * navigation stack of a MainView. A HomeView, once created, is kept in a static field and reused
 * on later navigations to the home view model, so its state lasts across navigations and across
 * service instances. Navigations also report to analytics, and failures of that reporting are
 * ignored.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using BeltaFen.Core.ViewModels;
using BeltaFen.Core.Views;
using Xamarin.Forms;
using BeltaFen.Core.Contracts.Services.General;
using BeltaFen.Core.Contracts.Services.Data;
using BeltaFen.Core.ViewModels.Base;
using JudoDotNetXamarin;

namespace BeltaFen.Core.Services.General {
    public class NavigationService : INavigationService
    {
        private readonly IAuthenticationService _authenticationService;

        /// <summary>
        /// Read on each access, so the service always acts on the current Application and whatever
        /// MainPage it holds now.
        /// </summary>
        protected Application CurrentApplication
        {
            get { return Application.Current; }
        }

        /// <summary>
        /// Filled once by the constructor; a view model type missing from it makes
        /// GetPageTypeForViewModel throw.
        /// </summary>
        private readonly Dictionary<Type, Type> _mappings;
        private IAnalyticsManager _analyticsManager;
        private readonly IFirebaseAnalyticsService _firebaseAnalyticsService;
        private static Boolean homeViewCreated = false;
        /// <summary>
        /// Static, so the home page is shared by every NavigationService instance and outlives a
        /// replaced Detail stack.
        /// </summary>
        private static Page homeView;
        public NavigationService(IAuthenticationService authenticationService, IFirebaseAnalyticsService firebaseAnalyticsService) {
            _authenticationService = authenticationService;
            _firebaseAnalyticsService = firebaseAnalyticsService;
            _mappings = new Dictionary<Type, Type>();

            CreatePageViewModelMappings();
        }

        /// <summary>
        /// Navigation starts at the splash page, which becomes MainPage.
        /// </summary>
        public async Task InitializeAsync()
        {
            await NavigateToAsync<SplashViewModel>();
        }

        /// <summary>
        /// Acts on MainPage's own navigation, whereas PopToRootAsync acts on a MainView's Detail
        /// stack.
        /// </summary>
        public async Task ClearBackStack()
        {
            await CurrentApplication.MainPage.Navigation.PopToRootAsync();
        }

        /// <summary>
        /// Pops from the Detail stack when the app shows a MainView, otherwise from MainPage
        /// itself; with no MainPage nothing happens.
        /// </summary>
        public async Task NavigateBackAsync() {
            MainView mainPage = CurrentApplication.MainPage as MainView;
            if (mainPage != null)
            {
                await mainPage.Detail.Navigation.PopAsync();
            }
            else if (CurrentApplication.MainPage != null)
            {
                await CurrentApplication.MainPage.Navigation.PopAsync();
            }
        }

        public virtual Task RemoveLastFromBackStackAsync()
        {
            MainView mainPage = CurrentApplication.MainPage as MainView;

            if (mainPage != null)
            {
                // Removes the page directly beneath the top of the Detail stack. With [Home, A, B]
                // it drops A, so going back from B leads to Home; the stack needs at least two
                // pages.
                mainPage.Detail.Navigation.RemovePage(
                    mainPage.Detail.Navigation.NavigationStack[mainPage.Detail.Navigation.NavigationStack.Count - 2]);
            }

            return Task.FromResult(true);
        }

        /// <summary>
        /// Does nothing when MainPage is not a MainView.
        /// </summary>
        public async Task PopToRootAsync() {
            MainView mainPage = CurrentApplication.MainPage as MainView;
            if (mainPage != null) {
                await mainPage.Detail.Navigation.PopToRootAsync();
            }
        }

        /// <summary>
        /// All four overloads funnel into InternalNavigateToAsync. The parameterless ones pass
        /// null, which the home-page reuse treats differently from a real parameter.
        /// </summary>
        public Task NavigateToAsync<TViewModel>() where TViewModel : ViewModelBase
        {
            return InternalNavigateToAsync(typeof(TViewModel), null);
        }

        public Task NavigateToAsync<TViewModel>(object parameter) where TViewModel : ViewModelBase
        {
            return InternalNavigateToAsync(typeof(TViewModel), parameter);
        }

        public Task NavigateToAsync(Type viewModelType)
        {
            return InternalNavigateToAsync(viewModelType, null);
        }

        public Task NavigateToAsync(Type viewModelType, object parameter)
        {
            return InternalNavigateToAsync(viewModelType, parameter);
        }

        /// <summary>
        /// Returns the type of the page shown on top of a MainView's Detail stack. Gives null when
        /// MainPage is not a MainView or the Detail is not a BeltaFenNavigationPage.
        /// </summary>
        public Type GetTopViewType()
        {
            if (CurrentApplication.MainPage is MainView) {
                if ((CurrentApplication.MainPage as MainView).Detail is BeltaFenNavigationPage) {
                    return ((CurrentApplication.MainPage as MainView).Detail as BeltaFenNavigationPage).CurrentPage.GetType();
                }
            }
            return null;
        }

        /// <summary>
        /// Everything runs inside one try. A failure anywhere, such as an unmapped type, a page
        /// that could not be created or an InitializeAsync that throws, is only logged, and
        /// navigation stops where it failed.
        /// </summary>
        protected virtual async Task InternalNavigateToAsync(Type viewModelType, object parameter)
        {
            try
            {
                try
                {
                    // Reported before the page is created, so attempts that later fail are still
                    // counted; an unmapped type throws here and is ignored.
                    _firebaseAnalyticsService.sendNavigationInfoEvent(this.GetPageTypeForViewModel(viewModelType).FullName);
                }
                catch (Exception)
                {

                }

                Page page;

                // Home reuse applies only once a HomeView exists and the target maps to HomeView.
                // It returns early, so the shared view model is initialized again only when a
                // parameter is given.
                if (homeView != null && GetPageTypeForViewModel(viewModelType) == typeof(HomeView))
                {
                    MainView mainPage = CurrentApplication.MainPage as MainView;
                   BeltaFenNavigationPage navigationPage = mainPage.Detail as BeltaFenNavigationPage;
                    // If the Detail is not a BeltaFenNavigationPage, the reuse is skipped and a
                    // new page is created below.
                    if (navigationPage != null)
                    {
                        // Home is already the root of the current Detail stack and there is no
                        // parameter, so the code only pops back to it and keeps its state.
                        if (navigationPage.RootPage == homeView && parameter == null)
                        {
                            await PopToRootAsync();
                        }
                        else if (parameter != null)
                        {
                            // With a parameter, the home page is wrapped in a new stack and its
                            // view model is initialized again with that parameter.
                            await PopToRootAsync();
                            navigationPage = new BeltaFenNavigationPage(homeView);
                            navigationPage.BarBackgroundColor = Color.FromHex("#1b335f");
                            navigationPage.BarTextColor = Color.FromHex("#000000");
                            navigationPage.BackgroundColor = Color.White;

                            mainPage.Detail = navigationPage;
                            await (homeView.BindingContext as ViewModelBase).InitializeAsync(parameter);
                        }
                        else
                        {
                            // Home is not the root here, so it is wrapped in a fresh stack that
                            // replaces the Detail, without being initialized again.
                            navigationPage = new BeltaFenNavigationPage(homeView);
                            navigationPage.BarBackgroundColor = Color.FromHex("#1b335f");
                            navigationPage.BarTextColor = Color.FromHex("#000000");
                            navigationPage.BackgroundColor = Color.White;

                            mainPage.Detail = navigationPage;
                        }
                        // Closes the flyout menu so the chosen page is visible.
                        mainPage.IsPresented = false;
                        return;
                    }
                }

                // CreatePage returns null on failure; the next use of page then throws into the
                // outer catch.
                page = CreatePage(viewModelType, parameter);
                if (page is HomeView) {
                    // Each HomeView created here replaces the shared one used by the reuse branch
                    // above.
                    homeView = page;
                }
                // The screen is tracked by the page's short type name, while the Firebase event
                // above used the full name.
                _analyticsManager = DependencyService.Get<IAnalyticsManager>();
                _analyticsManager.TrackScreen(page.GetType().Name);
                // Splash and MainView pages always become the whole MainPage.
                if (page is SplashView || page is MainView)
                {
                    CurrentApplication.MainPage = page;
                }
                else if (page is LoginView)
                {
                    // Going to the login page while it is already shown returns early, so its view
                    // model is not initialized again.
                    if (CurrentApplication.MainPage.GetType() != page.GetType()) {
                        CurrentApplication.MainPage = page;
                    } else {
                        return;
                    }
                }
                else if (page is RegistrationView || page is ConfirmView || page is ForgotPasswordView || page is TermsAndConditionsView)
                    {
                    // The registration-flow pages follow the same rule: a page of that type
                    // already shown is kept as it is.
                    if (CurrentApplication.MainPage.GetType() == page.GetType())
                    {
                        return;
                    }
                        CurrentApplication.MainPage = page;
                }
                else if (CurrentApplication.MainPage is MainView)
                {
                    MainView mainPage = CurrentApplication.MainPage as MainView;

                    BeltaFenNavigationPage navigationPage = mainPage.Detail as BeltaFenNavigationPage;
                    if (navigationPage != null)
                    {
                        Page currentPage = navigationPage.CurrentPage;

                        // These pages are pushed on top of the current Detail stack so the user
                        // can go back; any other page starts a new Detail stack instead.
                        if (page is EditPaymentSettingView || page is EditSettingView || page is AirportInfoView || page is NotificationSettingsView || page is PickupPointInfoView || page is EditAddressView || page is EditCreditCardView || page is ComingSoonView || page is RatingView || page is AddressListView || page is AirlineLookupView || page is ScheduledRideDetailView || page is EditCreditCardUpdatedView)
                        {
                            await navigationPage.PushAsync(page);
                        }
                        else if (currentPage.GetType() != page.GetType())
                        {
                            // Reached only when the top page has a different type; the same type
                            // leaves the Detail untouched.
                            navigationPage = new BeltaFenNavigationPage(page);
                            navigationPage.BarBackgroundColor = Color.FromHex("#1b335f");
                            navigationPage.BarTextColor = Color.FromHex("#000000");
                            navigationPage.BackgroundColor = Color.White;

                            mainPage.Detail = navigationPage;
                        }
                    }
                    else
                    {
                        // A Detail that is not a BeltaFenNavigationPage is replaced by a new one
                        // rooted at the page.
                        navigationPage = new BeltaFenNavigationPage(page);
                        navigationPage.BarBackgroundColor = Color.FromHex("#1b335f");
                        navigationPage.BarTextColor = Color.FromHex("#000000");
                        navigationPage.BackgroundColor = Color.White;

                        mainPage.Detail = navigationPage;
                    }

                    mainPage.IsPresented = false;
                }
                else
                {
                    // Outside a MainView, the page is pushed onto MainPage's stack when MainPage
                    // is a BeltaFenNavigationPage; otherwise a new stack rooted at the page
                    // becomes MainPage.
                    BeltaFenNavigationPage navigationPage = CurrentApplication.MainPage as BeltaFenNavigationPage;
                    if (navigationPage != null)
                    {
                        navigationPage.BarBackgroundColor = Color.FromHex("#1b335f");
                        navigationPage.BarTextColor = Color.FromHex("#000000");
                        navigationPage.BackgroundColor = Color.White;
                        await navigationPage.PushAsync(page);
                    }
                    else
                    {
                        CurrentApplication.MainPage = new BeltaFenNavigationPage(page);
                    }
                }
                // Initialization runs after the page is placed and receives the same parameter;
                // the early returns above skip it.
                await (page.BindingContext as ViewModelBase).InitializeAsync(parameter);
            }
            catch (Exception ex) {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Throws KeyNotFoundException for unmapped types; every caller here catches it, directly
        /// or through the outer catch.
        /// </summary>
        protected Type GetPageTypeForViewModel(Type viewModelType)
        {
            if (!_mappings.ContainsKey(viewModelType))
            {
                throw new KeyNotFoundException(string.Format("No map for ${0} was found on navigation mappings", viewModelType));
            }

            return _mappings[viewModelType];
        }

        /// <summary>
        /// Returns null instead of throwing when the type is unmapped or the constructor fails.
        /// Activator wraps a constructor's exception, so the inner exception's message and stack
        /// are the ones logged; as Page also gives null for a type that is not a Page.
        /// </summary>
        protected Page CreatePage(Type viewModelType, object parameter)
        {
            try {
                Type pageType = GetPageTypeForViewModel(viewModelType);
                if (pageType == null)
                {
                    throw new Exception($"Mapping type for {viewModelType} is not a page");
                }

                return Activator.CreateInstance(pageType) as Page;
            }
            catch (Exception ex) {
                if (ex.InnerException != null) {
                    Console.WriteLine(ex.InnerException.Message);
                    Console.WriteLine(ex.InnerException.StackTrace);
                } else {
                    Console.WriteLine(ex.Message);
                    Console.WriteLine(ex.StackTrace);
                }
            }
            return null;
        }

        /// <summary>
        /// Dictionary.Add throws on a duplicate key, so a view model type listed twice makes the
        /// constructor throw.
        /// </summary>
        private void CreatePageViewModelMappings()
        {
            _mappings.Add(typeof(SettingsViewModel), typeof(SettingsView));
            _mappings.Add(typeof(PromosViewModel), typeof(PromosView));
            _mappings.Add(typeof(SplashViewModel), typeof(SplashView));
            _mappings.Add(typeof(LoginViewModel), typeof(LoginView));
            _mappings.Add(typeof(MainViewModel), typeof(MainView));

            _mappings.Add(typeof(MenuViewModel), typeof(MenuView));
            _mappings.Add(typeof(HomeViewModel), typeof(HomeView));
            _mappings.Add(typeof(RegistrationViewModel), typeof(RegistrationView));
            _mappings.Add(typeof(DevSettingsViewModel), typeof(DevSettingsView));
            _mappings.Add(typeof(ConfirmViewModel), typeof(ConfirmView));
            _mappings.Add(typeof(EditSettingViewModel), typeof(EditSettingView));
            _mappings.Add(typeof(AirportInfoViewModel), typeof(AirportInfoView));
            _mappings.Add(typeof(EditAddressViewModel), typeof(EditAddressView));
            _mappings.Add(typeof(OrderReviewViewModel), typeof(OrderReviewView));
            _mappings.Add(typeof(EditPaymentSettingViewModel), typeof(EditPaymentSettingView));
            _mappings.Add(typeof(HistoryViewModel), typeof(HistoryView));
            _mappings.Add(typeof(ComingSoonViewModel), typeof(ComingSoonView));
            _mappings.Add(typeof(RatingViewModel), typeof(RatingView));
            _mappings.Add(typeof(ForgotPasswordViewModel), typeof(ForgotPasswordView));
            _mappings.Add(typeof(TermsAndConditionsViewModel), typeof(TermsAndConditionsView));
            _mappings.Add(typeof(AddressListViewModel), typeof(AddressListView));
            _mappings.Add(typeof(NotificationSettingsViewModel), typeof(NotificationSettingsView));
            _mappings.Add(typeof(AirlineLookupViewModel), typeof(AirlineLookupView));

            _mappings.Add(typeof(PickupPointInfoViewModel), typeof(PickupPointInfoView));
            _mappings.Add(typeof(PrivacyPolicyViewModel), typeof(PrivacyPolicyView));
            _mappings.Add(typeof(HelpViewModel), typeof(HelpView));

            _mappings.Add(typeof(ScheduledRidesViewModel), typeof(ScheduledRidesView));
            _mappings.Add(typeof(ScheduledRideDetailViewModel), typeof(ScheduledRideDetailView));

            _mappings.Add(typeof(EditCreditCardViewModel), typeof(EditCreditCardView));
            // This is the one mapping whose page type does not follow the ViewModel and View
            // naming pair; navigating to PaymentDefaultsViewModel creates a RegisterCardPage.
            _mappings.Add(typeof(PaymentDefaultsViewModel), typeof(RegisterCardPage));

            _mappings.Add(typeof(EditCreditCardUpdatedViewModel), typeof(EditCreditCardUpdatedView));
        }
    }
}
