/*
 * Builds one Autofac container holding the app's view models, services and a repository, and hands
 * out instances through static Resolve methods. RegisterDependencies must run before any Resolve
 * call, because _container stays null until Build. Types registered without a lifetime get a new
 * instance on each resolve, while SingleInstance types are created once and shared for the
 * container's life. The direction data service is fetched from Xamarin.Forms DependencyService
 * during registration instead of being built by Autofac.
 */
using System;
using System.Collections.Generic;
using Autofac;
using BeltaFen.Core.Contracts.Repository;
using BeltaFen.Core.Contracts.Services.Data;
using BeltaFen.Core.Contracts.Services.General;
using BeltaFen.Core.Repository;
using BeltaFen.Core.Services.Data;
using BeltaFen.Core.Services.General;
using BeltaFen.Core.ViewModels;
using Xamarin.Forms;

namespace BeltaFen.Core.Bootstrap
{
    public class AppContainer
    {
        /// <summary>
        /// Static and shared by every caller; a second RegisterDependencies call replaces it, so
        /// objects resolved afterwards come from the new container and earlier singletons are not
        /// reused.
        /// </summary>
        private static IContainer _container;

        public static void RegisterDependencies(Dictionary<string, string> settings = null)
        {
            var builder = new ContainerBuilder();

            // With no lifetime set, Autofac gives each Resolve of these view models a fresh
            // object, so state does not survive between two resolves.
            builder.RegisterType<SplashViewModel>();
            builder.RegisterType<ComingSoonViewModel>();
            // SingleInstance keeps one SettingsViewModel for the container's life; the same rule
            // applies to HomeViewModel, HistoryViewModel and AddressListViewModel below.
            builder.RegisterType<SettingsViewModel>().SingleInstance();
            builder.RegisterType<PromosViewModel>();
            builder.RegisterType<HomeViewModel>().SingleInstance();
            builder.RegisterType<LoginViewModel>();
            builder.RegisterType<MainViewModel>();
            builder.RegisterType<RegistrationViewModel>();
            builder.RegisterType<ConfirmViewModel>();
            builder.RegisterType<MenuViewModel>();
            builder.RegisterType<EditSettingViewModel>();
            builder.RegisterType<EditPaymentSettingViewModel>();
            builder.RegisterType<EditAddressViewModel>();
            builder.RegisterType<AirportInfoViewModel>();
            builder.RegisterType<HistoryViewModel>().SingleInstance();
            builder.RegisterType<RatingViewModel>();
            builder.RegisterType<ForgotPasswordViewModel>();
            builder.RegisterType<TermsAndConditionsViewModel>();
            builder.RegisterType<NotificationSettingsViewModel>();
            builder.RegisterType<AddressListViewModel>().SingleInstance();
            builder.RegisterType<AirlineLookupViewModel>();
            builder.RegisterType<PickupPointInfoViewModel>();
            builder.RegisterType<ServiceSelectionViewModel>();
            builder.RegisterType<PrivacyPolicyViewModel>();
            builder.RegisterType<HelpViewModel>();
            builder.RegisterType<ScheduledRidesViewModel>();
            builder.RegisterType<ScheduledRideDetailViewModel>();
            builder.RegisterType<EditCreditCardViewModel>();
            builder.RegisterType<EditCreditCardUpdatedViewModel>();
            builder.RegisterType<DevSettingsViewModel>();
            builder.RegisterType<OrderReviewViewModel>();
            builder.RegisterType<PaymentDefaultsViewModel>();

            //Services
            builder.RegisterType<ConnectionService>().As<IConnectionService>().SingleInstance();
            // Registered only As their interface, these services are resolvable through the
            // interface type, not through the concrete class.
            builder.RegisterType<NavigationService>().As<INavigationService>();
            builder.RegisterType<AuthenticationService>().As<IAuthenticationService>();
            builder.RegisterType<DialogService>().As<IDialogService>();
            builder.RegisterType<PhoneService>().As<IPhoneService>();
            builder.RegisterType<AddressService>().As<IAddressService>();
            builder.RegisterType<RideRatingService>().As<IRideRatingService>();
            builder.RegisterType<PickupPointDataService>().As<IPickupPointDataService>();
            builder.RegisterType<FlightStatsDataService>().As<IFlightStatsDataService>();
            builder.RegisterType<ServiceSelectionService>().As<IServiceSelectionService>();
            builder.RegisterType<SettingsService>().As<ISettingsService>().SingleInstance();
            builder.RegisterType<VehicleDataService>().As<IVehicleDataService>().SingleInstance();
            builder.RegisterType<LocationService>().As<ILocationService>().SingleInstance();
            builder.RegisterType<UserSettingsDataService>().As<IUserSettingsDataService>().SingleInstance();
            builder.RegisterType<SystemSettingsDataService>().As<ISystemSettingsDataService>().SingleInstance();
            builder.RegisterType<OrderService>().As<IOrderService>();
            // DependencyService.Get runs right here, so the platform implementation must already
            // be known to DependencyService when RegisterDependencies is called;
            // AsImplementedInterfaces exposes that one object under every interface it implements.
            builder.RegisterInstance(DependencyService.Get<IDirectionDataService>()).AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<DirectionService>().As<IDirectionService>().SingleInstance();
            builder.RegisterType<DistanceService>().As<IDistanceService>().SingleInstance();
            builder.RegisterType<FareEstimatorService>().As<IFareEstimatorService>().SingleInstance();
            builder.RegisterType<TermsAndConditionsService>().As<ITermsAndConditionsService>();
            builder.RegisterType<CreditCardDataService>().As<ICreditCardDataService>();
            builder.RegisterType<PaymentSettingsService>().As<IPaymentSettingsService>();
            builder.RegisterType<ChargeAccountDataService>().As<IChargeAccountDataService>();
            builder.RegisterType<PromotionDataService>().As<IPromotionDataService>();
            builder.RegisterType<FirebaseAnalyticsService>().As<IFirebaseAnalyticsService>();
            builder.RegisterType<CMTPaymentService>().As<ICMTPaymentService>();

            //Repos
            builder.RegisterType<GenericRepository>().As<IGenericRepository>();

            // Build fixes the registrations above into the container that every later Resolve
            // uses.
            _container = builder.Build();
        }

        /// <summary>
        /// Adds what the builder registers to the container in use, keeping every registration
        /// it already holds.
        /// </summary>
        public static void UpdateDependencies()
        {
            var builder = new ContainerBuilder();

            builder.Update(_container);
        }

        public static object Resolve(Type type)
        {
            // Throws from Autofac when the type has no registration, and fails on the null field
            // if RegisterDependencies has not run.
            return _container.Resolve(type);
        }

        public static T Resolve<T>()
        {
            // Generic form of the same lookup; T must be a registered type or interface, such as
            // INavigationService rather than NavigationService.
            return _container.Resolve<T>();
        }
    }
}
