/*
 * Registers the view models with MvvmLight's process-wide SimpleIoc container under string keys
 * and exposes each one through a property for XAML bindings. Each property calls GetInstance with
 * its key, which returns the cached instance for that key, so every binding to a property shares
 * one object. Registration happens in the constructor, so the properties work only after a locator
 * has been built, and the static Instance lets view models reach that locator from code.
 */
using GalaSoft.MvvmLight.Ioc;
using System;
using System.Windows;

namespace DalnoRio.ViewModel
{
    public class ViewModelLocator
    {
        /// <summary>
        /// A second locator would register the same keys again on the shared container, which
        /// SimpleIoc rejects with an exception.
        /// </summary>
        public ViewModelLocator()
        {
            // The trailing true makes SimpleIoc call the factory during registration, so these
            // constructors run while the locator is being built; AuthorizeViewModel, for example,
            // already requests its PIN at this point.
            SimpleIoc.Default.Register(() => new Main.MainViewModel(), "main", true);
            SimpleIoc.Default.Register(() => new Main.AuthorizeViewModel(), "authorize", true);
            SimpleIoc.Default.Register(() => new Main.NonClientAreaViewModel(), "noUser", true);
            SimpleIoc.Default.Register(() => new Main.SettingViewModel(), "baseSetting", true);
            SimpleIoc.Default.Register(() => new Main.OtherAccessoryViewModel(), "otherAccessory", true);
            SimpleIoc.Default.Register(() => new Main.StartPageViewModel(), "startPage", true);

            //EC
            SimpleIoc.Default.Register(() => new EC.TopHeaderViewModel(), "ecTopHeader", true);
            SimpleIoc.Default.Register(() => new EC.InputParamViewModel(), "ecInputParam", true);
            SimpleIoc.Default.Register(() => new EC.FanDataListViewModel(), "ecFanDataList", true);
            SimpleIoc.Default.Register(() => new EC.RightContentViewModel(), "ecRightContent", true);

            SimpleIoc.Default.Register(() => new EC.SingleFanViewModel(), "singleFan", true);
            SimpleIoc.Default.Register(() => new EC.FanDetailViewModel(), "ecFanDetail", true);
            SimpleIoc.Default.Register(() => new EC.EcFanSmartViewModel(), "ecFanSmart", true);
            SimpleIoc.Default.Register(() => new EC.FanResultViewModel(), "ecFanResult", true);

            //MAIN
            SimpleIoc.Default.Register(() => new Main.MainContentViewModel(), "mainContent");

            //AC
            SimpleIoc.Default.Register(() => new AC.AcInputParamViewModel(), "acInputParam");
            SimpleIoc.Default.Register(() => new AC.AcFanDataListViewModel(), "acFanDataList", true);
            SimpleIoc.Default.Register(() => new AC.AcTopHeaderViewModel(), "acTopHeader", true);
            SimpleIoc.Default.Register(() => new AC.AcFanSelectionViewModel(), "acFanSelection", true);
            SimpleIoc.Default.Register(() => new AC.AcRightContentViewModel(), "acRightContent", true);
            SimpleIoc.Default.Register(() => new AC.AcAccessorySelectionViewModel(), "acAccessorySelection", true);
            SimpleIoc.Default.Register(() => new AC.AcFanSmartViewModel(), "acFanSmart", true);
            SimpleIoc.Default.Register(() => new AC.AcFanDetailViewModel(), "acFanDetail", true);
            SimpleIoc.Default.Register(() => new AC.AcFanResultViewModel(), "acFanResult", true);
            SimpleIoc.Default.Register(() => new AC.AcCadShowViewModel(), "acCadShow", true);
            SimpleIoc.Default.Register(() => new AC.CadShowMaxViewModel(), "acCadShowMax", true);
        }

        /// <summary>
        /// The key must match its registration string exactly; GetInstance throws for an
        /// unregistered key rather than returning null.
        /// </summary>
        public Main.MainViewModel Main => SimpleIoc.Default.GetInstance<Main.MainViewModel>("main");
        public Main.AuthorizeViewModel Authorize => SimpleIoc.Default.GetInstance<Main.AuthorizeViewModel>("authorize");
        public Main.NonClientAreaViewModel NoUser => SimpleIoc.Default.GetInstance<Main.NonClientAreaViewModel>("noUser");
        public Main.SettingViewModel Setting => SimpleIoc.Default.GetInstance<Main.SettingViewModel>("baseSetting");
        public Main.OtherAccessoryViewModel OtherAccessory => SimpleIoc.Default.GetInstance<Main.OtherAccessoryViewModel>("otherAccessory");
        public Main.MainContentViewModel MainContent => SimpleIoc.Default.GetInstance<Main.MainContentViewModel>("mainContent");
        public Main.StartPageViewModel StartPage => SimpleIoc.Default.GetInstance<Main.StartPageViewModel>("startPage");




        //EC
        public EC.SingleFanViewModel SingleFan => SimpleIoc.Default.GetInstance<EC.SingleFanViewModel>("singleFan");
        /// <summary>
        /// The EC properties read the keys registered above; the single-fan instance uses the key
        /// singleFan, without the ec prefix the others use.
        /// </summary>
        public EC.InputParamViewModel InputParam => SimpleIoc.Default.GetInstance<EC.InputParamViewModel>("ecInputParam");
        public EC.FanDataListViewModel ECFanDataList => SimpleIoc.Default.GetInstance<EC.FanDataListViewModel>("ecFanDataList");
        public EC.TopHeaderViewModel ECTopHeader => SimpleIoc.Default.GetInstance<EC.TopHeaderViewModel>("ecTopHeader");
        /// <summary>
        /// MainContentViewModel sets the EC selection request through this property, on the locator
        /// it reaches through Instance.
        /// </summary>
        public EC.RightContentViewModel ECRightContent => SimpleIoc.Default.GetInstance<EC.RightContentViewModel>("ecRightContent");
        public EC.FanDetailViewModel ECFanDetail => SimpleIoc.Default.GetInstance<EC.FanDetailViewModel>("ecFanDetail");
        public EC.FanResultViewModel ECFanResult => SimpleIoc.Default.GetInstance<EC.FanResultViewModel>("ecFanResult");
        public EC.EcFanSmartViewModel ECFanSmart => SimpleIoc.Default.GetInstance<EC.EcFanSmartViewModel>("ecFanSmart");






        //AC
        public AC.AcInputParamViewModel ACInputParam => SimpleIoc.Default.GetInstance<AC.AcInputParamViewModel>("acInputParam");
        public AC.AcCadShowViewModel ACCadShow => SimpleIoc.Default.GetInstance<AC.AcCadShowViewModel>("acCadShow");
        public AC.CadShowMaxViewModel ACCadShowMax => SimpleIoc.Default.GetInstance<AC.CadShowMaxViewModel>("acCadShowMax");
        public AC.AcFanSelectionViewModel ACFanSelection => SimpleIoc.Default.GetInstance<AC.AcFanSelectionViewModel>("acFanSelection");
        public AC.AcFanSmartViewModel ACFanSmart => SimpleIoc.Default.GetInstance<AC.AcFanSmartViewModel>("acFanSmart");
        public AC.AcAccessorySelectionViewModel ACAccessorySelection => SimpleIoc.Default.GetInstance<AC.AcAccessorySelectionViewModel>("acAccessorySelection");
        public AC.AcTopHeaderViewModel ACTopHeader => SimpleIoc.Default.GetInstance<AC.AcTopHeaderViewModel>("acTopHeader");
        public AC.AcRightContentViewModel ACRightContent => SimpleIoc.Default.GetInstance<AC.AcRightContentViewModel>("acRightContent");
        public AC.AcFanDetailViewModel ACFanDetail => SimpleIoc.Default.GetInstance<AC.AcFanDetailViewModel>("acFanDetail");
        public AC.AcFanResultViewModel ACFanResult => SimpleIoc.Default.GetInstance<AC.AcFanResultViewModel>("acFanResult");
        public AC.AcFanDataListViewModel ACFanDataList => SimpleIoc.Default.GetInstance<AC.AcFanDataListViewModel>("acFanDataList");


        /// <summary>
        /// The Lazy is created and its Value read at once, so the field simply holds the result of
        /// looking up the application resource keyed Locator when the static field is initialized.
        /// TryFindResource returns null when no resource is found, and the as cast gives null for a
        /// resource of another type.
        /// </summary>
        public static ViewModelLocator Instance = new Lazy<ViewModelLocator>(() => Application.Current.TryFindResource("Locator") as ViewModelLocator).Value;
    }
}
