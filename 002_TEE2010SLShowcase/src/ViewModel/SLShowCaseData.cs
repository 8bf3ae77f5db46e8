/*
 * Builds the fixed list of fifteen showcase entries whose Item type the main page reads back from
 * its cover-flow selection. The constructor fills a local list with items that each carry a
 * display name, an image path under the media folder, an address to open and two brushes. It then
 * assigns that list to the read-only field exposed through Items. Item is a plain holder whose
 * properties only read and write backing fields, with no change notification, so later edits to an
 * item are not announced to bindings.
 */
using System.Collections.Generic;
using System.Windows.Media;

namespace TEE2010SLShowcase.ViewModel
{
    public class SLShowCaseData
    {

        /// <summary>
        /// Returns the same list instance every time, so a caller that adds or removes entries
        /// changes what every later reader sees; the order of the Add calls below is the list
        /// order.
        /// </summary>
        public List<Item> Items
        {
            get
            {
                return _items;
            }
        }
        /// <summary>
        /// The list created here is replaced in the constructor by the filled local list; readonly
        /// still permits that assignment inside a constructor.
        /// </summary>
        readonly List<Item> _items = new List<Item>();

        public SLShowCaseData()
        {
            // This prefix goes in front of every PictureLink file name, e.g. "media/" +
            // "Zermatt.png" gives "media/Zermatt.png".
            var ImageFolder = "media/";

            // Every item uses this one color, so a single SolidColorBrush and a single gradient
            // instance are shared by all fifteen items rather than created once per item.
            var c = Colors.Cyan;
            var brush = new SolidColorBrush(c);
            // The header gradient uses the color at half strength in each channel: cyan (0, 255,
            // 255) becomes (0, 127, 127), since 255 * 0.5 = 127.5 is truncated by the byte cast.
            // Alpha falls from 255 at offset 0 to 20 at offset 1, and angle 0 runs the fade
            // horizontally from opaque to nearly transparent.
            var headerBrush = new LinearGradientBrush(new GradientStopCollection()
            {
                new GradientStop(){Offset=0,Color=Color.FromArgb(255,(byte)(c.R*0.5),(byte)(c.G*0.5),(byte)(c.B*0.5))},
                new GradientStop(){Offset=1,Color=Color.FromArgb(20,(byte)(c.R*0.5),(byte)(c.G*0.5),(byte)(c.B*0.5))}
            }, 0);
            
            // This list is filled locally and assigned to _items only at the end of the
            // constructor.
            List<Item> items = new List<Item>();

            // Each entry reuses the shared brushes and sets ColorName to an empty string; only
            // Name, PictureLink and URIToLaunch differ between entries.
            items.Add(new Item()
            {
                Name = "Demo Kit (cloud)",
                PictureLink = ImageFolder + @"UXKit.png",
                URIToLaunch = @"http://uxkit.cloudapp.net/",
                 Brush=brush,
                ColorName="",
                 HeaderBrush = headerBrush
            });

            items.Add(new Item()
            {
                Name = "Bing Maps",
                PictureLink = ImageFolder + @"BingMaps.png",
                URIToLaunch = @"http://www.bing.com/maps/explore",
                Brush = brush,
                ColorName = "",
                HeaderBrush = headerBrush
            });

            // This address carries its state in a long query and fragment; it is stored and opened
            // verbatim, so any edit must keep it a valid absolute address.
            items.Add(new Item()
            {
                Name = "Bing Maps StreetSide",
                PictureLink = ImageFolder + @"BingMaps-StreetSide.png",
                URIToLaunch = @"http://www.bing.com/maps/explore/#5003/0.6044=&1.6002=q:seattle:nelat:52.6067167679386:nelong:13.6162929529609:swlat:52.4272798140613:swlong:13.183706283039:nosp:0:adj:0/5872/style=auto&lat=ry1btq&lon=4t4j2g&alt=15.765506&z=17&h=180&pid=5874",
                Brush = brush,
                ColorName = "",
                HeaderBrush = headerBrush
            });

            items.Add(new Item()
            {
                Name = "Photosynth",
                PictureLink = ImageFolder + "Photosynth.PNG",
                URIToLaunch = "http://photosynth.net/view.aspx?cid=a6aa9d26-b8a2-4768-8170-c9898e05a7f0",
                Brush = brush,
                ColorName = "",
                HeaderBrush = headerBrush
            });

            items.Add(new Item()
            {
                Name = "Wedding Venue Pivot",
                PictureLink = ImageFolder + "WeddingPlacesPivot.png",
                URIToLaunch = "http://www.hitched.co.uk/wedding-venues/visual-search.htm",
                Brush = brush,
                ColorName = "",
                HeaderBrush = headerBrush
            });

            items.Add(new Item()
            {
                Name = "Miss Schweiz Pivot",
                PictureLink = ImageFolder + "MissSchweizPivot.png",
                URIToLaunch = "http://unterhaltung.ch.msn.com/miss-schweiz/",
                Brush = brush,
                ColorName = "",
                HeaderBrush = headerBrush
            });

            items.Add(new Item()
            {
                Name = "Big Buck Bunny",
                PictureLink = ImageFolder + "IISNet-SmoothStreaming.png",
                URIToLaunch = "http://www.iis.net/media/experiencesmoothstreaming",
                Brush = brush,
                ColorName = "",
                HeaderBrush = headerBrush
            });

            items.Add(new Item()
            {
                Name = "Level3 Smooth",
                PictureLink = ImageFolder + "Level3-Smooth.png",
                URIToLaunch = "http://smooth.level3.com/level3delivers/",
                Brush = brush,
                ColorName = "",
                HeaderBrush = headerBrush
            });

            items.Add(new Item()
            {
                Name = "Worldwide Telescope",
                PictureLink = ImageFolder + "WorldWideTelescope.png",
                URIToLaunch = "http://www.worldwidetelescope.org/webclient/",
                Brush = brush,
                ColorName = "",
                HeaderBrush = headerBrush
            });

            items.Add(new Item()
            {
                Name = "Yosemite",
                PictureLink = ImageFolder + "Yosemite.png",
                URIToLaunch = "http://www.xrez.com/yose_proj/yose_deepzoom/index.html",
                Brush = brush,
                ColorName = "",
                HeaderBrush = headerBrush
            });

            items.Add(new Item()
            {
                Name = "Miss Schweiz",
                PictureLink = ImageFolder + "MissSchweiz.png",
                URIToLaunch = "http://www.glanzundgloria.sf.tv/Nachrichten/Schweiz/Miss-Schweiz",
                Brush = brush,
                ColorName = "",
                HeaderBrush = headerBrush
            });

            items.Add(new Item()
            {
                Name = "Zermatt",
                PictureLink = ImageFolder + "Zermatt.png",
                URIToLaunch = "http://rubrik.ch.msn.com/reportagen/zermatt.aspx",
                Brush = brush,
                ColorName = "",
                HeaderBrush = headerBrush
            });

            items.Add(new Item()
            {
                Name = "UNHCR",
                PictureLink = ImageFolder + "UNHCR.png",
                URIToLaunch = "http://www.unhcr.org/microsoft/",
                Brush = brush,
                ColorName = "",
                HeaderBrush = headerBrush
            });

            items.Add(new Item()
            {
                Name = "Seesmic",
                PictureLink = ImageFolder + "Seesmic.png",
                URIToLaunch = "http://seesmic.com/seesmic_desktop/sd2/",
                Brush = brush,
                ColorName = "",
                HeaderBrush = headerBrush
            });

            items.Add(new Item()
            {
                Name = "TED",
                PictureLink = ImageFolder + "TED.png",
                URIToLaunch = "http://www.thirteen23.com/experiences/desktop/ted/",
                Brush = brush,
                ColorName = "",
                HeaderBrush = headerBrush
            });

            // Replaces the initializer's empty list, so Items exposes these fifteen entries in the
            // order they were added.
            _items = items;
        }
        /// <summary>
        /// MainPage compares two Items by Name, so Name should stay unique across the list for a
        /// click to launch the intended entry.
        /// </summary>
        public class Item
        {
            string _Name;
            string _PictureLink;
            string _URIToLaunch;
            string _ColorName;
            System.Windows.Media.Brush _Brush;
            System.Windows.Media.Brush _HeaderBrush;

            /// <summary>
            /// MainPage uses this as an item's identity when deciding whether a click landed on the
            /// selected cover.
            /// </summary>
            public string Name
            {
                get
                {
                    return _Name;
                }
                set
                {
                    _Name = value;
                }
            }

            /// <summary>
            /// The image path is built from the media folder prefix and a file name; nothing here
            /// checks that the file exists.
            /// </summary>
            public string PictureLink
            {
                get
                {
                    return _PictureLink;
                }
                set
                {
                    _PictureLink = value;
                }
            }

            /// <summary>
            /// MainPage passes this to the browser as a new Uri when the selected cover is clicked,
            /// so it must be an absolute address; a relative or malformed string makes the Uri
            /// constructor throw.
            /// </summary>
            public string URIToLaunch
            {
                get
                {
                    return _URIToLaunch;
                }
                set
                {
                    _URIToLaunch = value;
                }
            }

            /// <summary>
            /// Every entry in the list sets this to an empty string.
            /// </summary>
            public string ColorName
            {
                get
                {
                    return _ColorName;
                }
                set
                {
                    _ColorName = value;
                }
            }
            /// <summary>
            /// All entries hold the same SolidColorBrush instance, so changing its Color would
            /// recolor every item at once.
            /// </summary>
            public System.Windows.Media.Brush Brush
            {
                get
                {
                    return _Brush;
                }
                set
                {
                    _Brush = value;
                }
            }
            /// <summary>
            /// This is likewise shared: every entry holds the single half-strength gradient
            /// instance created in the constructor.
            /// </summary>
            public System.Windows.Media.Brush HeaderBrush
            {
                get
                {
                    return _HeaderBrush;
                }
                set
                {
                    _HeaderBrush = value;
                }
            }


        }

    }
}
