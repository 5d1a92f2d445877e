/*
 * Holds a fixed table of string constants. Callers pass them as text to an element set in the
 * matching icon font, where each glyph code draws one logo. The first entries map symbol, digit
 * and letter names to plain one-character ASCII strings. The rest map logo names to single
 * characters in the Unicode Private Use Area, in a small block starting at U+E0xx and a larger
 * block running from U+F0xx to U+F8xx. There is no state, no method and no call order: every
 * member is a compile-time constant read by name, and a glyph value draws its logo only when the
 * text element uses the font that defines that code point.
 */
namespace Freedom.Frontend.FontIcons;

/// <summary>
/// Being static, the class cannot be instantiated and only groups names. Every member is const, so
/// the C# compiler copies each value into the calling code at build time, and a changed value
/// reaches callers only when they are rebuilt. Any member can also serve as a switch case label or
/// an attribute argument.
/// </summary>
public static class FontAwesomeBrands
{
    /// <summary>Space character.</summary>
    public const string Space = " ";

    /// <summary>Hashtag character.</summary>
    public const string Hashtag = "#";

    /// <summary>Hyphen character.</summary>
    public const string Hyphen = "-";

    /// <summary>Character "0".</summary>
    public const string _0 = "0";

    /// <summary>Character "1".</summary>
    public const string _1 = "1";

    /// <summary>Character "2".</summary>
    public const string _2 = "2";

    /// <summary>Character "3".</summary>
    public const string _3 = "3";

    /// <summary>Character "4".</summary>
    public const string _4 = "4";

    /// <summary>Character "5".</summary>
    public const string _5 = "5";

    /// <summary>Character "6".</summary>
    public const string _6 = "6";

    /// <summary>Character "7".</summary>
    public const string _7 = "7";

    /// <summary>Character "8".</summary>
    public const string _8 = "8";

    /// <summary>Character "9".</summary>
    public const string _9 = "9";

    /// <summary>Character "A".</summary>
    public const string a = "A";

    /// <summary>Character "B".</summary>
    public const string b = "B";

    /// <summary>Character "C".</summary>
    public const string c = "C";

    /// <summary>Character "D".</summary>
    public const string d = "D";

    /// <summary>Character "E".</summary>
    public const string e = "E";

    /// <summary>Character "F".</summary>
    public const string f = "F";

    /// <summary>Character "G".</summary>
    public const string g = "G";

    /// <summary>Character "H".</summary>
    public const string h = "H";

    /// <summary>Character "I".</summary>
    public const string i = "I";

    /// <summary>Character "J".</summary>
    public const string j = "J";

    /// <summary>Character "K".</summary>
    public const string k = "K";

    /// <summary>Character "L".</summary>
    public const string l = "L";

    /// <summary>Character "M".</summary>
    public const string m = "M";

    /// <summary>Character "N".</summary>
    public const string n = "N";

    /// <summary>Character "O".</summary>
    public const string o = "O";

    /// <summary>Character "P".</summary>
    public const string p = "P";

    /// <summary>Character "Q".</summary>
    public const string q = "Q";

    /// <summary>Character "R".</summary>
    public const string r = "R";

    /// <summary>Character "S".</summary>
    public const string s = "S";

    /// <summary>Character "T".</summary>
    public const string t = "T";

    /// <summary>Character "U".</summary>
    public const string u = "U";

    /// <summary>Character "V".</summary>
    public const string v = "V";

    /// <summary>Character "W".</summary>
    public const string w = "W";

    /// <summary>Character "X".</summary>
    public const string x = "X";

    /// <summary>Character "Y".</summary>
    public const string y = "Y";

    /// <summary>Character "Z".</summary>
    public const string z = "Z";

    public const string ZeroWidthSpace = "!";

    public const string FirefoxBrowser = "\uE007";

    public const string Ideal = "\uE013";

    public const string Microblog = "\uE01A";

    public const string PiedPiperSquare = "\uE01E";

    public const string Unity = "\uE049";

    public const string Dailymotion = "\uE052";

    public const string InstagramSquare = "\uE055";

    public const string Mixer = "\uE056";

    public const string Shopify = "\uE057";

    /// <summary>
    /// From 0xE077 to 0xE084, fourteen consecutive codes each get exactly one member. 0xE085 and
    /// 0xE086 have none, so the next entries jump to 0xE087 and 0xE088.
    /// </summary>
    public const string Deezer = "\uE077";

    public const string EdgeLegacy = "\uE078";

    public const string GooglePay = "\uE079";

    public const string Rust = "\uE07A";

    public const string Tiktok = "\uE07B";

    public const string Unsplash = "\uE07C";

    public const string Cloudflare = "\uE07D";

    public const string Guilded = "\uE07E";

    public const string Hive = "\uE07F";

    /// <summary>
    /// The underscore prefix follows the same identifier rule as the digit constants, because a
    /// name that starts with a digit does not compile.
    /// </summary>
    public const string _42Group = "\uE080";

    public const string Instalod = "\uE081";

    public const string OctopusDeploy = "\uE082";

    public const string Perbyte = "\uE083";

    public const string Uncharted = "\uE084";

    public const string WatchmanMonitoring = "\uE087";

    public const string Wodu = "\uE088";

    public const string Wirsindhandwerk = "\uE2D0";

    public const string Bots = "\uE340";

    public const string Cmplid = "\uE360";

    public const string Bilibili = "\uE3D9";

    public const string Golang = "\uE40F";

    public const string Pix = "\uE43A";

    public const string Sitrox = "\uE44A";

    public const string Hashnode = "\uE499";

    /// <summary>
    /// At 0xE4A0, this is the highest code in the lower block; the next member starts the upper
    /// block at 0xF081, and no code in between has a member here.
    /// </summary>
    public const string Padlet = "\uE4A0";

    /// <summary>
    /// Members in this block mostly follow ascending code point order, but not everywhere: the
    /// entries at 0xF35C and 0xF166 further down break the sequence. Finding a name from its value
    /// therefore means searching the whole list, not just the neighbouring entries. A base logo and
    /// its Square variant also have distinct, unrelated codes: this one is 0xF081, while its base
    /// entry, declared a few entries later, is 0xF099.
    /// </summary>
    public const string TwitterSquare = "\uF081";

    public const string FacebookSquare = "\uF082";

    public const string Linkedin = "\uF08C";

    public const string GithubSquare = "\uF092";

    public const string Twitter = "\uF099";

    public const string Facebook = "\uF09A";

    public const string Github = "\uF09B";

    public const string Pinterest = "\uF0D2";

    public const string PinterestSquare = "\uF0D3";

    public const string GooglePlusSquare = "\uF0D4";

    public const string GooglePlusG = "\uF0D5";

    public const string LinkedinIn = "\uF0E1";

    public const string GithubAlt = "\uF113";

    public const string Maxcdn = "\uF136";

    public const string Html5 = "\uF13B";

    public const string Css3 = "\uF13C";

    public const string Btc = "\uF15A";

    public const string Youtube = "\uF167";

    public const string Xing = "\uF168";

    public const string XingSquare = "\uF169";

    public const string Dropbox = "\uF16B";

    public const string StackOverflow = "\uF16C";

    public const string Instagram = "\uF16D";

    public const string Flickr = "\uF16E";

    public const string Adn = "\uF170";

    public const string Bitbucket = "\uF171";

    public const string Tumblr = "\uF173";

    public const string TumblrSquare = "\uF174";

    public const string Apple = "\uF179";

    public const string Windows = "\uF17A";

    public const string Android = "\uF17B";

    public const string Linux = "\uF17C";

    public const string Dribbble = "\uF17D";

    public const string Skype = "\uF17E";

    public const string Foursquare = "\uF180";

    public const string Trello = "\uF181";

    public const string Gratipay = "\uF184";

    public const string Vk = "\uF189";

    public const string Weibo = "\uF18A";

    public const string Renren = "\uF18B";

    public const string Pagelines = "\uF18C";

    public const string StackExchange = "\uF18D";

    public const string VimeoSquare = "\uF194";

    public const string Slack = "\uF198";

    public const string Wordpress = "\uF19A";

    public const string Openid = "\uF19B";

    public const string Yahoo = "\uF19E";

    public const string Google = "\uF1A0";

    public const string Reddit = "\uF1A1";

    public const string RedditSquare = "\uF1A2";

    public const string StumbleuponCircle = "\uF1A3";

    public const string Stumbleupon = "\uF1A4";

    public const string Delicious = "\uF1A5";

    public const string Digg = "\uF1A6";

    public const string PiedPiperPp = "\uF1A7";

    public const string PiedPiperAlt = "\uF1A8";

    public const string Drupal = "\uF1A9";

    public const string Joomla = "\uF1AA";

    public const string Behance = "\uF1B4";

    public const string BehanceSquare = "\uF1B5";

    public const string Steam = "\uF1B6";

    public const string SteamSquare = "\uF1B7";

    public const string Spotify = "\uF1BC";

    public const string Deviantart = "\uF1BD";

    public const string Soundcloud = "\uF1BE";

    public const string Vine = "\uF1CA";

    public const string Codepen = "\uF1CB";

    public const string Jsfiddle = "\uF1CC";

    public const string Rebel = "\uF1D0";

    public const string Empire = "\uF1D1";

    public const string GitSquare = "\uF1D2";

    public const string Git = "\uF1D3";

    public const string HackerNews = "\uF1D4";

    public const string TencentWeibo = "\uF1D5";

    public const string Qq = "\uF1D6";

    public const string Weixin = "\uF1D7";

    public const string Slideshare = "\uF1E7";

    public const string Twitch = "\uF1E8";

    public const string Yelp = "\uF1E9";

    public const string Paypal = "\uF1ED";

    public const string GoogleWallet = "\uF1EE";

    /// <summary>
    /// Six entries with the Cc prefix take the consecutive codes 0xF1F0 to 0xF1F5. Other members
    /// with the same prefix sit at 0xF24B, 0xF24C, 0xF416 and 0xF42D, so the prefix groups names,
    /// not code ranges.
    /// </summary>
    public const string CcVisa = "\uF1F0";

    public const string CcMastercard = "\uF1F1";

    public const string CcDiscover = "\uF1F2";

    public const string CcAmex = "\uF1F3";

    public const string CcPaypal = "\uF1F4";

    public const string CcStripe = "\uF1F5";

    public const string Lastfm = "\uF202";

    public const string LastfmSquare = "\uF203";

    public const string Ioxhost = "\uF208";

    public const string Angellist = "\uF209";

    public const string Buysellads = "\uF20D";

    public const string Connectdevelop = "\uF20E";

    public const string Dashcube = "\uF210";

    public const string Forumbee = "\uF211";

    public const string Leanpub = "\uF212";

    public const string Sellsy = "\uF213";

    public const string Shirtsinbulk = "\uF214";

    public const string Simplybuilt = "\uF215";

    public const string Skyatlas = "\uF216";

    public const string PinterestP = "\uF231";

    public const string Whatsapp = "\uF232";

    public const string Viacoin = "\uF237";

    public const string Medium = "\uF23A";

    public const string YCombinator = "\uF23B";

    public const string OptinMonster = "\uF23C";

    public const string Opencart = "\uF23D";

    public const string Expeditedssl = "\uF23E";

    public const string CcJcb = "\uF24B";

    public const string CcDinersClub = "\uF24C";

    /// <summary>
    /// This base entry of its name family is at 0xF25E, far from its thirteen suffixed variants at
    /// 0xF4E7 to 0xF4F3 further down. A shared name prefix therefore says nothing about where a
    /// code lies.
    /// </summary>
    public const string CreativeCommons = "\uF25E";

    public const string Gg = "\uF260";

    public const string GgCircle = "\uF261";

    public const string Odnoklassniki = "\uF263";

    public const string OdnoklassnikiSquare = "\uF264";

    public const string GetPocket = "\uF265";

    public const string WikipediaW = "\uF266";

    public const string Safari = "\uF267";

    public const string Chrome = "\uF268";

    public const string Firefox = "\uF269";

    public const string Opera = "\uF26A";

    public const string InternetExplorer = "\uF26B";

    public const string Contao = "\uF26D";

    public const string _500px = "\uF26E";

    public const string Amazon = "\uF270";

    public const string Houzz = "\uF27C";

    public const string VimeoV = "\uF27D";

    public const string BlackTie = "\uF27E";

    public const string Fonticons = "\uF280";

    public const string RedditAlien = "\uF281";

    public const string Edge = "\uF282";

    public const string Codiepie = "\uF284";

    public const string Modx = "\uF285";

    public const string FortAwesome = "\uF286";

    public const string Usb = "\uF287";

    public const string ProductHunt = "\uF288";

    public const string Mixcloud = "\uF289";

    public const string Scribd = "\uF28A";

    public const string Bluetooth = "\uF293";

    public const string BluetoothB = "\uF294";

    public const string Gitlab = "\uF296";

    public const string Wpbeginner = "\uF297";

    public const string Wpforms = "\uF298";

    public const string Envira = "\uF299";

    public const string Glide = "\uF2A5";

    public const string GlideG = "\uF2A6";

    public const string Viadeo = "\uF2A9";

    public const string ViadeoSquare = "\uF2AA";

    public const string Snapchat = "\uF2AB";

    public const string SnapchatSquare = "\uF2AD";

    public const string PiedPiper = "\uF2AE";

    public const string FirstOrder = "\uF2B0";

    public const string Yoast = "\uF2B1";

    public const string Themeisle = "\uF2B2";

    public const string GooglePlus = "\uF2B3";

    public const string FontAwesome = "\uF2B4";

    public const string Linode = "\uF2B8";

    public const string Quora = "\uF2C4";

    public const string FreeCodeCamp = "\uF2C5";

    public const string Telegram = "\uF2C6";

    public const string Bandcamp = "\uF2D5";

    public const string Grav = "\uF2D6";

    public const string Etsy = "\uF2D7";

    public const string Imdb = "\uF2D8";

    public const string Ravelry = "\uF2D9";

    public const string Sellcast = "\uF2DA";

    public const string Superpowers = "\uF2DD";

    public const string Wpexplorer = "\uF2DE";

    public const string Meetup = "\uF2E0";

    /// <summary>
    /// This entry, 0xF35C, sits between 0xF2E0 and 0xF29B and breaks the ascending order of its
    /// neighbours. Declaration order has no effect on const values, so the constant behaves the
    /// same wherever it is declared.
    /// </summary>
    public const string SquareFontAwesomeStroke = "\uF35C";

    /// <summary>
    /// The run resumes at 0xF29B and then climbs through the 0xF3xx codes. Gaps such as 0xF376 and
    /// 0xF377, between the entries at 0xF375 and 0xF378, simply have no member.
    /// </summary>
    public const string AccessibleIcon = "\uF29B";

    public const string Accusoft = "\uF369";

    public const string Adversal = "\uF36A";

    public const string Affiliatetheme = "\uF36B";

    public const string Algolia = "\uF36C";

    public const string Amilia = "\uF36D";

    public const string Angrycreative = "\uF36E";

    public const string AppStore = "\uF36F";

    public const string AppStoreIos = "\uF370";

    public const string Apper = "\uF371";

    public const string Asymmetrik = "\uF372";

    public const string Audible = "\uF373";

    public const string Avianex = "\uF374";

    public const string Aws = "\uF375";

    public const string Bimobject = "\uF378";

    public const string Bitcoin = "\uF379";

    public const string Bity = "\uF37A";

    public const string Blackberry = "\uF37B";

    public const string Blogger = "\uF37C";

    public const string BloggerB = "\uF37D";

    public const string Buromobelexperte = "\uF37F";

    public const string Centercode = "\uF380";

    public const string Cloudscale = "\uF383";

    public const string Cloudsmith = "\uF384";

    public const string Cloudversify = "\uF385";

    public const string Cpanel = "\uF388";

    public const string Css3Alt = "\uF38B";

    public const string Cuttlefish = "\uF38C";

    public const string DAndD = "\uF38D";

    public const string Deploydog = "\uF38E";

    public const string Deskpro = "\uF38F";

    public const string DigitalOcean = "\uF391";

    public const string Discord = "\uF392";

    public const string Discourse = "\uF393";

    public const string Dochub = "\uF394";

    public const string Docker = "\uF395";

    public const string Draft2digital = "\uF396";

    public const string DribbbleSquare = "\uF397";

    public const string Dyalog = "\uF399";

    public const string Earlybirds = "\uF39A";

    public const string Erlang = "\uF39D";

    /// <summary>
    /// Name suffixes such as F, Alt, Square or a single trailing letter mark separate glyphs with
    /// their own codes. This one is 0xF39E, while the plain entry with the same stem is 0xF09A, so
    /// swapping one name for the other changes the drawn shape.
    /// </summary>
    public const string FacebookF = "\uF39E";

    public const string FacebookMessenger = "\uF39F";

    public const string Firstdraft = "\uF3A1";

    public const string FonticonsFi = "\uF3A2";

    public const string FortAwesomeAlt = "\uF3A3";

    public const string Freebsd = "\uF3A4";

    public const string Gitkraken = "\uF3A6";

    public const string Gofore = "\uF3A7";

    public const string Goodreads = "\uF3A8";

    public const string GoodreadsG = "\uF3A9";

    public const string GoogleDrive = "\uF3AA";

    public const string GooglePlay = "\uF3AB";

    public const string Gripfire = "\uF3AC";

    public const string Grunt = "\uF3AD";

    public const string Gulp = "\uF3AE";

    public const string HackerNewsSquare = "\uF3AF";

    public const string HireAHelper = "\uF3B0";

    public const string Hotjar = "\uF3B1";

    public const string Hubspot = "\uF3B2";

    public const string Itunes = "\uF3B4";

    public const string ItunesNote = "\uF3B5";

    public const string Jenkins = "\uF3B6";

    public const string Joget = "\uF3B7";

    public const string Js = "\uF3B8";

    public const string JsSquare = "\uF3B9";

    public const string Keycdn = "\uF3BA";

    public const string Kickstarter = "\uF3BB";

    public const string KickstarterK = "\uF3BC";

    public const string Laravel = "\uF3BD";

    public const string Line = "\uF3C0";

    public const string Lyft = "\uF3C3";

    public const string Magento = "\uF3C4";

    public const string Medapps = "\uF3C6";

    public const string Medrt = "\uF3C8";

    public const string Microsoft = "\uF3CA";

    public const string Mix = "\uF3CB";

    public const string Mizuni = "\uF3CC";

    public const string Monero = "\uF3D0";

    public const string Napster = "\uF3D2";

    public const string NodeJs = "\uF3D3";

    public const string Npm = "\uF3D4";

    public const string Ns8 = "\uF3D5";

    public const string Nutritionix = "\uF3D6";

    public const string Page4 = "\uF3D7";

    public const string Palfed = "\uF3D8";

    public const string Patreon = "\uF3D9";

    public const string Periscope = "\uF3DA";

    public const string Phabricator = "\uF3DB";

    public const string PhoenixFramework = "\uF3DC";

    public const string Playstation = "\uF3DF";

    public const string Pushed = "\uF3E1";

    public const string Python = "\uF3E2";

    public const string RedRiver = "\uF3E3";

    public const string Wpressr = "\uF3E4";

    public const string Replyd = "\uF3E6";

    public const string Resolving = "\uF3E7";

    public const string Rocketchat = "\uF3E8";

    public const string Rockrms = "\uF3E9";

    public const string Schlix = "\uF3EA";

    public const string Searchengin = "\uF3EB";

    public const string Servicestack = "\uF3EC";

    public const string Sistrix = "\uF3EE";

    public const string Speakap = "\uF3F3";

    public const string Staylinked = "\uF3F5";

    public const string SteamSymbol = "\uF3F6";

    public const string StickerMule = "\uF3F7";

    public const string Studiovinari = "\uF3F8";

    public const string Supple = "\uF3F9";

    public const string Uber = "\uF402";

    public const string Uikit = "\uF403";

    public const string Uniregistry = "\uF404";

    public const string Untappd = "\uF405";

    public const string Ussunnah = "\uF407";

    public const string Vaadin = "\uF408";

    public const string Viber = "\uF409";

    public const string Vimeo = "\uF40A";

    public const string Vnv = "\uF40B";

    public const string WhatsappSquare = "\uF40C";

    public const string Whmcs = "\uF40D";

    public const string WordpressSimple = "\uF411";

    public const string Xbox = "\uF412";

    public const string Yandex = "\uF413";

    public const string YandexInternational = "\uF414";

    public const string ApplePay = "\uF415";

    public const string CcApplePay = "\uF416";

    public const string Fly = "\uF417";

    public const string Node = "\uF419";

    public const string Osi = "\uF41A";

    public const string React = "\uF41B";

    public const string Autoprefixer = "\uF41C";

    public const string Less = "\uF41D";

    public const string Sass = "\uF41E";

    public const string Vuejs = "\uF41F";

    public const string Angular = "\uF420";

    public const string Aviato = "\uF421";

    public const string Ember = "\uF423";

    public const string SquareFontAwesome = "\uF425";

    public const string Gitter = "\uF426";

    public const string Hooli = "\uF427";

    public const string Strava = "\uF428";

    public const string Stripe = "\uF429";

    public const string StripeS = "\uF42A";

    public const string Typo3 = "\uF42B";

    public const string AmazonPay = "\uF42C";

    public const string CcAmazonPay = "\uF42D";

    public const string Ethereum = "\uF42E";

    public const string Korvue = "\uF42F";

    public const string Elementor = "\uF430";

    /// <summary>
    /// 0xF166 lies far below its neighbours 0xF430 and 0xF44D. It is one below the code of the base
    /// entry with the same stem, 0xF167, which is declared much earlier in the list.
    /// </summary>
    public const string YoutubeSquare = "\uF166";

    public const string Flipboard = "\uF44D";

    public const string Hips = "\uF452";

    public const string Php = "\uF457";

    public const string Quinscape = "\uF459";

    public const string Readme = "\uF4D5";

    public const string Java = "\uF4E4";

    public const string PiedPiperHat = "\uF4E5";

    /// <summary>
    /// Thirteen entries here take the consecutive codes 0xF4E7 to 0xF4F3 (0xF4F3 − 0xF4E7 = 12,
    /// plus one), one per suffix. The run continues without a gap into the entries from 0xF4F4 to
    /// 0xF4F9, while 0xF4E6, just before it, has no member.
    /// </summary>
    public const string CreativeCommonsBy = "\uF4E7";

    public const string CreativeCommonsNc = "\uF4E8";

    public const string CreativeCommonsNcEu = "\uF4E9";

    public const string CreativeCommonsNcJp = "\uF4EA";

    public const string CreativeCommonsNd = "\uF4EB";

    public const string CreativeCommonsPd = "\uF4EC";

    public const string CreativeCommonsPdAlt = "\uF4ED";

    public const string CreativeCommonsRemix = "\uF4EE";

    public const string CreativeCommonsSa = "\uF4EF";

    public const string CreativeCommonsSampling = "\uF4F0";

    public const string CreativeCommonsSamplingPlus = "\uF4F1";

    public const string CreativeCommonsShare = "\uF4F2";

    public const string CreativeCommonsZero = "\uF4F3";

    public const string Ebay = "\uF4F4";

    public const string Keybase = "\uF4F5";

    public const string Mastodon = "\uF4F6";

    public const string RProject = "\uF4F7";

    public const string Researchgate = "\uF4F8";

    public const string Teamspeak = "\uF4F9";

    /// <summary>
    /// From 0xF50A to 0xF514, eleven consecutive codes each get one member; the next entry jumps to
    /// 0xF592.
    /// </summary>
    public const string FirstOrderAlt = "\uF50A";

    public const string Fulcrum = "\uF50B";

    public const string GalacticRepublic = "\uF50C";

    public const string GalacticSenate = "\uF50D";

    public const string JediOrder = "\uF50E";

    public const string Mandalorian = "\uF50F";

    public const string OldRepublic = "\uF510";

    public const string PhoenixSquadron = "\uF511";

    public const string Sith = "\uF512";

    public const string TradeFederation = "\uF513";

    public const string WolfPackBattalion = "\uF514";

    public const string Hornbill = "\uF592";

    public const string Mailchimp = "\uF59E";

    public const string Megaport = "\uF5A3";

    public const string Nimblr = "\uF5A8";

    public const string Rev = "\uF5B2";

    public const string Shopware = "\uF5B5";

    public const string Squarespace = "\uF5BE";

    public const string Themeco = "\uF5C6";

    public const string Weebly = "\uF5CC";

    public const string Wix = "\uF5CF";

    public const string Ello = "\uF5F1";

    public const string Hackerrank = "\uF5F7";

    public const string Kaggle = "\uF5FA";

    public const string Markdown = "\uF60F";

    public const string Neos = "\uF612";

    public const string Zhihu = "\uF63F";

    public const string Alipay = "\uF642";

    public const string TheRedYeti = "\uF69D";

    public const string CriticalRole = "\uF6C9";

    public const string DAndDBeyond = "\uF6CA";

    public const string Dev = "\uF6CC";

    public const string FantasyFlightGames = "\uF6DC";

    public const string WizardsOfTheCoast = "\uF730";

    public const string ThinkPeaks = "\uF731";

    public const string Reacteurope = "\uF75D";

    public const string Artstation = "\uF77A";

    public const string Atlassian = "\uF77B";

    public const string CanadianMapleLeaf = "\uF785";

    public const string Centos = "\uF789";

    public const string Confluence = "\uF78D";

    public const string Dhl = "\uF790";

    public const string Diaspora = "\uF791";

    public const string Fedex = "\uF797";

    public const string Fedora = "\uF798";

    public const string Figma = "\uF799";

    public const string Intercom = "\uF7AF";

    public const string Invision = "\uF7B0";

    public const string Jira = "\uF7B1";

    public const string Mendeley = "\uF7B3";

    public const string RaspberryPi = "\uF7BB";

    public const string Redhat = "\uF7BC";

    public const string Sketch = "\uF7C6";

    public const string Sourcetree = "\uF7D3";

    public const string Suse = "\uF7D6";

    public const string Ubuntu = "\uF7DF";

    public const string Ups = "\uF7E0";

    public const string Usps = "\uF7E1";

    public const string Yarn = "\uF7E3";

    /// <summary>
    /// Codes 0xF834 to 0xF842 are all filled except 0xF83E, which has no member between the entries
    /// at 0xF83D and 0xF83F.
    /// </summary>
    public const string Airbnb = "\uF834";

    public const string BattleNet = "\uF835";

    public const string Bootstrap = "\uF836";

    public const string Buffer = "\uF837";

    public const string Chromecast = "\uF838";

    public const string Evernote = "\uF839";

    public const string ItchIo = "\uF83A";

    public const string Salesforce = "\uF83B";

    public const string SpeakerDeck = "\uF83C";

    public const string Symfony = "\uF83D";

    public const string Waze = "\uF83F";

    public const string Yammer = "\uF840";

    public const string GitAlt = "\uF841";

    public const string Stackpath = "\uF842";

    public const string CottonBureau = "\uF89E";

    public const string BuyNLarge = "\uF8A6";

    public const string Mdb = "\uF8CA";

    public const string Orcid = "\uF8D2";

    public const string Swift = "\uF8E1";

    /// <summary>
    /// This is the highest code in the table. 0xF8E8 is 63720, which is 23 below 0xF8FF (63743),
    /// the last code of the Private Use Area in the Basic Multilingual Plane, so every glyph value
    /// in the table stays a single UTF-16 char.
    /// </summary>
    public const string Umbraco = "\uF8E8";
}
