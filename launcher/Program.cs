using System;
using System.IO;
using Myapp;
using Stubs;
using Xamarin.Forms;

namespace Launcher
{
    /// <summary>
    /// The start, as MainActivity does it on a phone: the data folder and screen sizes, the
    /// repositories, the platform classes, then the app on the phone stand-in reading stdin.
    /// Arguments: the data folder (default ./appdata) and the device brand (default "generic").
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            var phone = Setup(args.Length > 0 ? args[0] : "appdata", args.Length > 1 ? args[1] : "generic", out var app);
            Console.Write(phone.Show(app));
            phone.Run(Console.In, Console.Out);
        }

        public static Phone Setup(string folder, string deviceBrand, out App app)
        {
            var phone = Phone.Start();
            App.FOLDER_DB = Directory.CreateDirectory(folder).FullName;
            App.DeviceBrand = deviceBrand;
            App.WebviewW = 360;
            App.WebviewH4 = 480;
            App.MenuW1 = 60;

            // A null makes each property open its repository on the new FOLDER_DB when it is read,
            // which fills the App.*Database field that the pages use.
            App.BrandRepo = null; App.GadgetRepo = null; App.RexRepo = null; App.SettingForgetRepo = null;
            App.StoreRepo = null; App.PesultRepo = null; App.AnswerRepo = null;
            _ = (App.BrandRepo, App.GadgetRepo, App.RexRepo, App.SettingForgetRepo, App.StoreRepo, App.PesultRepo, App.AnswerRepo);

            DependencyService.Register<IMypath, Mypath>();
            DependencyService.Register<IMydownload, Mydownload>();
            DependencyService.Register<IMycompress, Mycompress>();
            DependencyService.Register<IMyadmobinter, AdStandIn>();
            DependencyService.Register<IMyinapp, InappStandIn>();
            DependencyService.Register<IGAService, AnalyticsStandIn>();

            app = new App();
            app.DescendantAdded += Renderers.OnDescendantAdded;
            return phone;
        }
    }
}
