/*
 * Holds app-wide static settings (font sizes, screen sizes, the scale factor PMulti, the database
 * folder) and one shared instance per repository type, and roots navigation at ListBrand. Each
 * Repo property creates its repository on first read, passing FOLDER_DB, and keeps it in a public
 * backing field. Pages in this document read those fields such as BrandDatabase directly, so
 * either a Repo getter or setter must have run first or the field is null. The platform project
 * sets the screen values and FOLDER_DB before App is constructed.
 */
using System;
using Xamarin.Forms;
using Myapp.Data;
using Myapp.Helpers;

namespace Myapp
{
    public partial class App : Application
    {
        /// <summary>
        /// Passed to each repository constructor on first access; a repository created while this
        /// is still empty keeps that value, since later reads return the cached instance.
        /// </summary>
        public static String FOLDER_DB = ""; 
        /// <summary>
        /// Base font sizes that cells pick through Device.OnPlatform; by value FLarge 20 &gt;
        /// FMedium 18 &gt; FMicro 16 &gt; FSmall 14 &gt; FNano 12 &gt; FPico 10 &gt; FFemto 8, so
        /// the names do not follow size order.
        /// </summary>
        public static int FMicro = 16;
        public static int FSmall = 14;
        public static int FNano = 12;
        public static int FPico = 10;
        public static int FFemto = 8;
        public static int FMedium = 18;
        public static int FLarge = 20;
        /// <summary>
        /// Screen-dependent sizes and the device maker, set by the platform project before App starts.
        /// </summary>
        public static int MenuW1, WebviewW, WebviewH4;
        public static String DeviceBrand = "";
        /// <summary>
        /// Scale factor for pixel sizes; each page's PMultiChange multiplies by it and truncates,
        /// e.g. 70 * 1.5 = 105.
        /// </summary>
        public static Double PMulti = 1.0;
        /// <summary>
        /// Public backing fields; reading one directly skips lazy creation and yields null until
        /// its Repo getter or setter has run.
        /// </summary>
        public static BrandRepository BrandDatabase;
        public static GadgetRepository GadgetDatabase;
        public static RexRepository RexDatabase;
        public static SettingForgetRepository SettingForgetDatabase;
        public static StoreRepository StoreDatabase;
        public static PesultRepository PesultDatabase;
        public static AnswerRepository AnswerDatabase;
        public App()
        {
            InitializeComponent();

            // Wrapping in NavigationPage gives ListBrand a stack for its toolbar items and
            // PushAsync calls.
            MainPage = new NavigationPage(new ListBrand());
        }

        /// <summary>
        /// Same lazy pattern as every Repo property below: a null field is filled on read, and
        /// setting null makes the next read build a fresh instance.
        /// </summary>
        public static BrandRepository BrandRepo
        {
            get
            {
                if (BrandDatabase == null)
                    BrandDatabase = new BrandRepository(App.FOLDER_DB);
                return BrandDatabase;
            }
            set
            {
                BrandDatabase = value;
            }
        }

        public static GadgetRepository GadgetRepo
        {
            get
            {
                if (GadgetDatabase == null)
                    GadgetDatabase = new GadgetRepository(App.FOLDER_DB);
                return GadgetDatabase;
            }
            set
            {
                GadgetDatabase = value;
            }
        }

        public static RexRepository RexRepo
        {
            get
            {
                if (RexDatabase == null)
                    RexDatabase = new RexRepository(App.FOLDER_DB);
                return RexDatabase;
            }
            set
            {
                RexDatabase = value;
            }
        }

        public static SettingForgetRepository SettingForgetRepo
        {
            get
            {
                if (SettingForgetDatabase == null)
                    SettingForgetDatabase = new SettingForgetRepository(App.FOLDER_DB);
                return SettingForgetDatabase;
            }
            set
            {
                SettingForgetDatabase = value;
            }
        }

        public static StoreRepository StoreRepo
        {
            get
            {
                if (StoreDatabase == null)
                    StoreDatabase = new StoreRepository(App.FOLDER_DB);
                return StoreDatabase;
            }
            set
            {
                StoreDatabase = value;
            }
        }

        public static PesultRepository PesultRepo
        {
            get
            {
                if (PesultDatabase == null)
                    PesultDatabase = new PesultRepository(App.FOLDER_DB);
                return PesultDatabase;
            }
            set
            {
                PesultDatabase = value;
            }
        }

        public static AnswerRepository AnswerRepo
        {
            get
            {
                if (AnswerDatabase == null)
                    AnswerDatabase = new AnswerRepository(App.FOLDER_DB);
                return AnswerDatabase;
            }
            set
            {
                AnswerDatabase = value;
            }
        }
    }
}
