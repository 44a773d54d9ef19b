/*
 * Sets up the app's shared look and entry point, and answers navigation questions for the rest of
 * the app. The constructor builds one keyed style per visual role, picks padding from the device
 * idiom and runtime platform, registers every style under a fixed key in a fresh application
 * resource dictionary, and only then creates the AltelorMaster root page. The static members all
 * read the current AltelorMaster's menu state and detail navigation stack, so they decide whether
 * the app may close, whether a back press should reveal the menu, and which page is on top.
 * OnStart starts App Center analytics and crash reporting, then hooks connectivity changes so that
 * TransactionQueueHelper.ExecuteQueueAsync runs each time a usable network appears.
 */
using Acr.UserDialogs;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Altelor.App.ViewModel;
using Altelor.App.Views;
using Altelor.App.Common;
using Xamarin.Forms;
using Altelor.Core.DataTransferObjects.App;
using System.Linq;
using Xamarin.Essentials;
using Altelor.App.BusinessLogic;

namespace Altelor.App
{
    public class AltelorApplication : Application
    {
        /// <summary>
        /// Runs while the app launches, before any page exists. The order matters: styles are
        /// built, then added to Resources, then MainPage is set, so pages created by AltelorMaster
        /// can look up these keys.
        /// </summary>
        public AltelorApplication()
        {
            // Replaces whatever dictionary was there, so the keys added below start from an empty
            // set and the Add calls cannot collide with earlier entries.
            Application.Current.Resources = new ResourceDictionary();

            // Each style is created with a key and no implicit target, so it applies only to
            // controls that name its key.
            Style titleStyle = new Style(typeof(Label))
            {
                Setters = { new Setter { Property = Label.FontSizeProperty, Value = 13.0 } }
            };
            Style itemTitleStyle = new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter {Property = Label.FontSizeProperty, Value = 20.0},
                    new Setter {Property = Label.TextColorProperty, Value = Color.Black}
               }
            };
            Style subTitleWrapperStyle = new Style(typeof(StackLayout))
            {
                Setters = { new Setter { Property = StackLayout.PaddingProperty, Value = new Thickness(0, 12, 0, 0) } }
            };

            Style subtitleStyle = new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter { Property = Label.FontSizeProperty, Value = 20.0 },
                    new Setter {Property = View.VerticalOptionsProperty, Value = LayoutOptions.End},
                }
            };

            // A WidthRequest of -1 is the Xamarin.Forms default meaning no width request, so the
            // underline takes the width its layout gives it. The height of 2 makes it thicker than
            // the 1-unit SubTitle2 underline below.
            Style subTitleUnderlineStyle = new Style(typeof(BoxView))
            {
                Setters =
                {
                     new Setter { Property = BoxView.ColorProperty, Value = Color.FromHex("#868686") },
                     new Setter {Property = BoxView.HeightRequestProperty, Value = 2 },
                     new Setter {Property = BoxView.WidthRequestProperty, Value = -1 },
                }
            };

            Style subTitle2WrapperStyle = new Style(typeof(StackLayout))
            {
                Setters = { new Setter { Property = StackLayout.PaddingProperty, Value = new Thickness(0, 12, 0, 0) } }
            };

            Style subTitle2Style = new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter { Property = Label.FontSizeProperty, Value = 18.0 },
                    new Setter {Property = View.VerticalOptionsProperty, Value = LayoutOptions.Center }
                }
            };

            Style subTitle2UnderlineStyle = new Style(typeof(BoxView))
            {
                Setters =
                {
                     new Setter { Property = BoxView.ColorProperty, Value = Color.FromHex("#868686")},
                     new Setter {Property = BoxView.HeightRequestProperty, Value = 1 },
                     new Setter {Property = BoxView.WidthRequestProperty, Value = -1 }
                }
            };

            // Entry labels and plain labels get identical setters, so editing one key does not
            // change the other.
            Style entryLabelStyle = new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter { Property = Label.FontSizeProperty, Value = 15.0},
                    new Setter { Property = Label.TextColorProperty, Value = Color.FromHex("#868686")},
                    new Setter {Property = View.VerticalOptionsProperty, Value = LayoutOptions.Center}
                }
            };

            Style labelStyle = new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter { Property = Label.FontSizeProperty, Value = 15.0},
                    new Setter { Property = Label.TextColorProperty, Value = Color.FromHex("#868686")},
                    new Setter {Property = View.VerticalOptionsProperty, Value = LayoutOptions.Center}
                }
            };

            Style dataStyle = new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter { Property = Label.FontSizeProperty, Value = 15.0 },
                    new Setter { Property = Label.TextColorProperty, Value = Color.Black},
                    new Setter {Property = View.VerticalOptionsProperty, Value = LayoutOptions.Center}
                }
            };

            Style dataStyleBold = new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter { Property = Label.FontSizeProperty, Value = 15.0 },
                    new Setter { Property = Label.TextColorProperty, Value = Color.Black},
                    new Setter { Property = Label.FontAttributesProperty, Value = FontAttributes.Bold },
                    new Setter {Property = View.VerticalOptionsProperty, Value = LayoutOptions.Center}
                }
            };

            Style referenceDataStyle = new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter { Property = Label.FontSizeProperty, Value = 18.0 },
                    new Setter {Property = View.VerticalOptionsProperty, Value = LayoutOptions.Center}
                }
            };

            // RowHeight 50 is set together with HasUnevenRows true, so rows may size to their
            // content instead of being locked to 50.
            Style subListStyle = new Style(typeof(ListView))
            {
                Setters =
                {
                     new Setter {Property = ListView.RowHeightProperty, Value = 50 },
                     new Setter {Property = ListView.HasUnevenRowsProperty, Value = true},
                    new Setter { Property = ListView.SeparatorColorProperty, Value = Color.FromHex("#C7C6CC")}
                }
            };

            Style subListMessageStyle = new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter { Property = Label.FontSizeProperty, Value = 15.0 },
                    new Setter { Property = Label.TextColorProperty, Value = Color.FromHex("#868686")},
                    new Setter {Property = View.HorizontalOptionsProperty, Value = LayoutOptions.Center}
               }
            };

            Style subListCellStyle = new Style(typeof(Layout))
            {
                Setters = { new Setter { Property = Layout.PaddingProperty, Value = new Thickness(8, 4, 8, 4) } }
            };

            Style subListLine1Style = new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter { Property = Label.FontSizeProperty, Value = 15.0 },
                    new Setter { Property = Label.TextColorProperty, Value = Color.Black},
                    new Setter { Property = Label.LineBreakModeProperty, Value = LineBreakMode.TailTruncation}
               }
            };

            Style subListLine2Style = new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter { Property = Label.FontSizeProperty, Value = 14.0 },
                    new Setter { Property = Label.TextColorProperty, Value = Color.FromHex("#868686")},
                    new Setter { Property = Label.LineBreakModeProperty, Value = LineBreakMode.TailTruncation}
               }
            };

            Style subListLine1LargeStyle = new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter { Property = Label.FontSizeProperty, Value = 16.0 },
                    new Setter { Property = Label.TextColorProperty, Value = Color.Black},
                    new Setter { Property = Label.LineBreakModeProperty, Value = LineBreakMode.TailTruncation}
               }
            };

            Style subListLine2LargeStyle = new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter { Property = Label.FontSizeProperty, Value = 15.0 },
                    new Setter { Property = Label.TextColorProperty, Value = Color.Black},
                    new Setter { Property = Label.LineBreakModeProperty, Value = LineBreakMode.TailTruncation}
               }
            };

            // List page padding depends on the device. Tablet and desktop get no padding; other
            // idioms use the platform switch below.
            Style listPageStyle;
            if(DeviceIdiom == TargetIdiom.Tablet || DeviceIdiom == TargetIdiom.Desktop)
            {
                listPageStyle = new Style(typeof(Layout))
                {
                    Setters = { new Setter { Property = Layout.PaddingProperty, Value = 0 } }
                };
            }
            else
            {
                Thickness listPadding = new Thickness(0);
                // Android gets 8 units of top padding and iOS gets none. Any other platform keeps
                // the Thickness(0) set above, so on a phone the result is (0,8,0,0) on Android and
                // 0 elsewhere.
                switch (Device.RuntimePlatform)
                {
                    case Device.Android:
                        listPadding = new Thickness(0, 8, 0, 0);
                        break;
                    case Device.iOS:
                        listPadding = new Thickness(0);
                        break;
                }

                listPageStyle = new Style(typeof(Layout))
                {
                    Setters = { new Setter { Property = Layout.PaddingProperty, Value = listPadding } }
                };
            }

            Style listLine1Style = new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter { Property = Label.FontSizeProperty, Value = 15.0 },
                    new Setter { Property = Label.TextColorProperty, Value = Color.Black},
                    new Setter { Property = Label.LineBreakModeProperty, Value = LineBreakMode.TailTruncation}
               }
            };

            Style listLine2Style = new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter { Property = Label.FontSizeProperty, Value = 10.0 },
                    new Setter { Property = Label.TextColorProperty, Value = Color.FromHex("#868686")},
                    new Setter { Property = Label.LineBreakModeProperty, Value = LineBreakMode.TailTruncation}
                }
            };

            // Detail pages are padded the other way round from list pages: tablet and desktop
            // depend on the platform, while every other idiom gets a flat 16.
            Style detailPageStyle;
            if (DeviceIdiom == TargetIdiom.Tablet || DeviceIdiom == TargetIdiom.Desktop)
            {
                Thickness detailPadding = new Thickness(0);
                // For example, a tablet on Android gets left 16 and 8 on the other sides, a tablet
                // on iOS gets 16 on every side, and any other platform keeps 0.
                switch (Device.RuntimePlatform)
                {
                    case Device.Android:
                        detailPadding = new Thickness(16, 8, 8, 8);
                        break;
                    case Device.iOS:
                        detailPadding = new Thickness(16, 16, 16, 16);
                        break;
                }

                detailPageStyle = new Style(typeof(Layout))
                {
                    Setters = { new Setter { Property = Layout.PaddingProperty, Value = detailPadding } }
                };
            }
            else
            {
                detailPageStyle = new Style(typeof(Layout))
                {
                    Setters = { new Setter { Property = Layout.PaddingProperty, Value = 16 } }
                };
            }

            Style fullPageStyle = new Style(typeof(Layout))
            {
                Setters = { new Setter { Property = Layout.PaddingProperty, Value = 16 } }
            };

            Style dataGridStyle = new Style(typeof(Grid))
            {
                Setters =
                {
                    new Setter { Property = Grid.RowSpacingProperty, Value = 12.0},
                    new Setter { Property = Grid.PaddingProperty, Value = 0}
                }
            };

            Style otherDetailsStyle = new Style(typeof(StackLayout))
            {
                Setters = { new Setter { Property = StackLayout.PaddingProperty, Value = new Thickness(0) } }
            };

            // The 9999 height request asks the container for far more height than a screen offers,
            // so it grows to take whatever vertical space its parent will give.
            Style listViewMessageContainer = new Style(typeof(Layout))
            {
                Setters = { new Setter { Property = Layout.PaddingProperty, Value = new Thickness(16, 8, 16, 0) } ,
                            new Setter { Property = Grid.HeightRequestProperty, Value = 9999 }}
            };

            Style listViewMessage = new Style(typeof(Label))
            {
                Setters =
                {
                    new Setter { Property = Label.FontSizeProperty, Value = 18.0 },
                    new Setter { Property = Label.TextColorProperty, Value = Color.FromHex("#B1B0B5")},
                    new Setter { Property = Label.HorizontalTextAlignmentProperty, Value = TextAlignment.Center}
                }
            };

            Style searchBarContainerStyle = new Style(typeof(Layout))
            {
                Setters = { new Setter { Property = Layout.PaddingProperty, Value = new Thickness(0) } }
            };

            Style standardButtonStyle = new Style(typeof(Button))
            {
                Setters = {
                    new Setter { Property = Button.BackgroundColorProperty, Value = Color.FromHex("#4A71B5") },
                    new Setter { Property = Button.TextColorProperty, Value = Color.FromHex("#FFFFFF") },
                    new Setter { Property = Button.FontSizeProperty, Value = 14 }
                }
            };

            Style deleteButtonStyle = new Style(typeof(Button))
            {
                Setters = {
                    new Setter { Property = Button.BackgroundColorProperty, Value = Color.FromHex("#F44336") },
                    new Setter { Property = Button.TextColorProperty, Value = Color.FromHex("#FFFFFF") },
                    new Setter { Property = Button.FontSizeProperty, Value = 12 }
                }
            };

            Style subButtonStyle = new Style(typeof(Button))
            {
                Setters = {
                    new Setter { Property = Button.BackgroundColorProperty, Value = Color.FromHex("#868686") },
                    new Setter { Property = Button.TextColorProperty, Value = Color.FromHex("#FFFFFF") },
                    new Setter { Property = Button.FontSizeProperty, Value = 12 }
                }
            };

            // ResourceDictionary.Add throws if a key is already present, so each key here must be
            // unique. Pages look these styles up by the exact strings, so renaming a key breaks
            // every page that uses it.
            Application.Current.Resources.Add("TitleStyle", titleStyle);
            Application.Current.Resources.Add("ItemTitleStyle", itemTitleStyle);
            Application.Current.Resources.Add("SubTitleWrapperStyle", subTitleWrapperStyle);
            Application.Current.Resources.Add("SubtitleStyle", subtitleStyle);
            Application.Current.Resources.Add("SubTitleUnderlineStyle", subTitleUnderlineStyle);

            Application.Current.Resources.Add("SubTitle2WrapperStyle", subTitle2WrapperStyle);
            Application.Current.Resources.Add("SubTitle2Style", subTitle2Style);
            Application.Current.Resources.Add("SubTitle2UnderlineStyle", subTitle2UnderlineStyle);

            Application.Current.Resources.Add("EntryLabelStyle", entryLabelStyle);
            Application.Current.Resources.Add("LabelStyle", labelStyle);
            Application.Current.Resources.Add("DataStyle", dataStyle);
            Application.Current.Resources.Add("DataStyleBold", dataStyleBold);
            Application.Current.Resources.Add("ReferenceDataStyle", referenceDataStyle);
            Application.Current.Resources.Add("SubListStyle", subListStyle);
            Application.Current.Resources.Add("SubListMessageStyle", subListMessageStyle);
            Application.Current.Resources.Add("SubListCellStyle", subListCellStyle);
            Application.Current.Resources.Add("SubListLine1Style", subListLine1Style);
            Application.Current.Resources.Add("SubListLine2Style", subListLine2Style);
            Application.Current.Resources.Add("SubListLine1LargeStyle", subListLine1LargeStyle);
            Application.Current.Resources.Add("SubListLine2LargeStyle", subListLine2LargeStyle);
            Application.Current.Resources.Add("ListPageStyle", listPageStyle);
            Application.Current.Resources.Add("ListLine1Style", listLine1Style);
            Application.Current.Resources.Add("ListLine2Style", listLine2Style);
            Application.Current.Resources.Add("DetailPageStyle", detailPageStyle);
            Application.Current.Resources.Add("FullPageStyle", fullPageStyle);
            Application.Current.Resources.Add("DataGridStyle", dataGridStyle);
            Application.Current.Resources.Add("OtherDetailsStyle", otherDetailsStyle);
            Application.Current.Resources.Add("ListViewMessageContainer", listViewMessageContainer);
            Application.Current.Resources.Add("ListViewMessage", listViewMessage);
            // The key SearchBarContainer has no Style suffix, unlike the variable name, and pages
            // must use the key as written.
            Application.Current.Resources.Add("SearchBarContainer", searchBarContainerStyle);
            Application.Current.Resources.Add("StandardButtonStyle", standardButtonStyle);
            Application.Current.Resources.Add("DeleteButtonStyle", deleteButtonStyle);
            Application.Current.Resources.Add("SubButtonStyle", subButtonStyle);

            // Set last so that the resource keys above exist before the master page and its first
            // detail page are built.
            MainPage = new AltelorMaster();
        }

        /// <summary>
        /// Static and settable from anywhere, so every part of the app that reads it sees the same
        /// user until someone replaces it.
        /// </summary>
        public static Altelor.Core.DataTransferObjects.App.User LoggedUser { get; set; }

        /// <summary>
        /// Returns true on the Welcome page. Elsewhere it returns true only when the menu is
        /// showing and the detail page counts as a root view, so a back press from a deeper page
        /// does not close the app.
        /// </summary>
        public static bool CanClose
        {
            get
            {
                if (CurrentPage is Welcome)
                    return true;

                // MasterPage is a cast of MainPage, so this throws if MainPage is not an
                // AltelorMaster.
                return MasterPage.IsPresented && IsRootView;
            }
        }

        /// <summary>
        /// Null when the main page is not an AltelorMaster; the members that use it without a null
        /// check throw in that case.
        /// </summary>
        public static AltelorMaster MasterPage => Current.MainPage as AltelorMaster;

        /// <summary>
        /// Acr.UserDialogs mask used for loading overlays: Clear on Android and Black on every
        /// other platform. The property never returns null even though its type allows it.
        /// </summary>
        public static MaskType? DefaultMaskType => Device.RuntimePlatform == Device.Android ? MaskType.Clear : MaskType.Black;

        /// <summary>
        /// True when the menu is hidden and the detail page is a root view. In that state a back
        /// press should bring the menu back instead of popping a page.
        /// </summary>
        public static bool GoBackToMenu => !MasterPage.IsPresented && IsRootView;

        /// <summary>
        /// Reads the master page's own navigation stack, not the detail's, and gives null when that
        /// stack is empty. It throws if MainPage is not an AltelorMaster.
        /// </summary>
        public static Page CurrentPage => MasterPage.Navigation.NavigationStack.LastOrDefault();

        public static TargetIdiom DeviceIdiom => Device.Idiom;

        /// <summary>
        /// Decides whether the detail area shows a top-level page. On any non-phone idiom, a
        /// Wallpaper on top of the detail NavigationPage counts as root. Otherwise the top page
        /// must have a title equal to a menu item's Description and sit alone in its navigation
        /// stack. If the detail is not a NavigationPage, or the menu list is empty, the result is
        /// false.
        /// </summary>
        private static bool IsRootView
        {
            get
            {
                if (DeviceIdiom != TargetIdiom.Phone)
                {
                    // The null-conditional chain means a missing master page, or a detail that is
                    // not a NavigationPage, just skips this shortcut and does not throw.
                    var wallpaper = (MasterPage?.Detail as NavigationPage)?.CurrentPage as Wallpaper;

                    if (wallpaper != null)
                        return true;
                }

                foreach (MenuViewModel menu in ViewHelper.GetMenuDetails())
                {
                    var currentPage = (MasterPage?.Detail as NavigationPage)?.CurrentPage;

                    // The match is on the displayed title text, so a pushed page that reuses a
                    // menu item's title still fails the stack-count test. A stack of 2 or more
                    // means something was pushed on top of the root.
                    if (currentPage != null && currentPage.Title == menu.Description && currentPage.Navigation.NavigationStack.Count <= 1)
                        return true;
                }

                return false;
            }
        }

        /// <summary>
        /// On a phone the menu is a drawer, so going back opens it. On larger idioms the menu stays
        /// visible, so the master is asked to reload its default detail view instead.
        /// </summary>
        public static void MasterDetailGoBack()
        {
            if (DeviceIdiom == TargetIdiom.Phone)
            {
                MasterPage.IsPresented = true;
            }
            else
            {
                MasterPage.LoadDefaultView();
            }
        }

        /// <summary>
        /// base.OnStart runs first, then analytics and crash reporting start, and only after that
        /// is the connectivity handler attached.
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();

			// The app secret string holds one entry per platform, separated by semicolons.
			// Analytics and Crashes are the services App Center starts.
			AppCenter.Start("android=<ANDROID_APP_SECRET>;" + "ios=<IOS_APP_SECRET>", typeof(Analytics), typeof(Crashes));
            // Debug is App Center's most verbose log level, so its SDK writes detailed messages to
            // the device log.
            AppCenter.LogLevel = Microsoft.AppCenter.LogLevel.Debug;

            // The handler is attached and never detached within this class. Connection changes
            // before OnStart are therefore not seen, and any transactions queued while offline
            // wait for the next change.
            Connectivity.ConnectivityChanged += Connectivity_ConnectivityChanged;
        }

        /// <summary>
        /// Runs on every connectivity change Xamarin.Essentials reports. It replays queued
        /// transactions only when the new access level can reach a network (Internet, Local or
        /// ConstrainedInternet). None and Unknown do nothing, so the queue stays as it is until a
        /// later change brings access back.
        /// </summary>
        private async void Connectivity_ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            if (e.NetworkAccess == NetworkAccess.Internet || e.NetworkAccess == NetworkAccess.Local || e.NetworkAccess == NetworkAccess.ConstrainedInternet)
            {
                // Can run again on each qualifying event, so several network changes in a row can
                // start this call more than once.
                await TransactionQueueHelper.ExecuteQueueAsync();
            }
        }
    }
}
