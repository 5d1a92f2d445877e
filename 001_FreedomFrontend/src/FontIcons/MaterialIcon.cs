/*
 * Supplies named string constants, each holding one or two UTF-16 code units, for code that draws
 * symbols as characters rather than as images. Most values are single code points in the Basic
 * Multilingual Plane's Private Use Area. Unicode assigns those code points no shape, so they show
 * the intended symbol only where the text is drawn in a font that maps them, and may show a
 * placeholder box elsewhere. A leading IconN group holds plain ASCII digits, the underscore and
 * lowercase letters instead. The class holds no state and has no methods, so callers read the
 * members directly. Line order carries no meaning for lookup: early runs ascend by code point, and
 * later runs are sorted by name.
 */
namespace Freedom.Frontend.FontIcons;

/// <summary>
/// Being static, the class cannot be instantiated or inherited, and every member is a public const
/// string read as MaterialIcon.Name, with no initialization to order. Because the members are
/// const, the compiler copies each value into every assembly that references it. Changing a value
/// here therefore reaches other assemblies only after they are rebuilt. The compiler rejects two
/// members with the same name, so names are unique. Nothing here checks that values are unique. No
/// member maps a value back to its name; code that needs that has to enumerate the literal fields
/// itself, for example through reflection.
/// </summary>
public static class MaterialIcon {
    /// <summary>
    /// The IconN members hold ordinary ASCII characters, not private-use code points, so in a
    /// normal font they display as the literal characters. What an icon font draws for them is
    /// decided by that font alone. The mapping works like this: Icon1 to Icon10 are the digits 0 to
    /// 9, so IconN holds the digit N-1. Icon11 is the underscore. Icon12 to Icon37 are the letters
    /// a to z, so IconN holds the letter at offset N-12 from a. For example, Icon25 gives 25 - 12 =
    /// 13, and a plus 13 is n, which matches the declared value.
    /// </summary>
    public const string Icon1 = "0";

    /// <summary>
    /// Icon10 comes straight after Icon1 because this group is listed in text order of the names,
    /// where 10 sorts before 2. The same ordering puts Icon2 after Icon19 further down. Position
    /// has no effect on behaviour, since const members are bound by name. The value still follows
    /// the digit rule: N-1 = 9, the last digit.
    /// </summary>
    public const string Icon10 = "9";

    /// <summary>
    /// Icon11 is the only member of the group that is neither a digit nor a letter. It separates
    /// the digit range (Icon1 to Icon10) from the letter range (Icon12 to Icon37), so turning a
    /// character back into its N takes three cases. A digit gives its code minus 47: '0' is 48,
    /// giving 1, and '9' is 57, giving 10. The underscore gives 11. A letter gives its code minus
    /// 85: 'a' is 97, giving 12, and 'z' is 122, giving 37.
    /// </summary>
    public const string Icon11 = "_";

    /// <summary>
    /// The letters run in alphabet order with no gaps from Icon12 to Icon37, and all are lowercase.
    /// String equality in .NET with == is ordinal and case-sensitive, so a caller comparing one of
    /// these values with "A" gets false even though Icon12 holds "a".
    /// </summary>
    public const string Icon12 = "a";

    public const string Icon13 = "b";

    public const string Icon14 = "c";

    public const string Icon15 = "d";

    public const string Icon16 = "e";

    public const string Icon17 = "f";

    public const string Icon18 = "g";

    public const string Icon19 = "h";

    /// <summary>
    /// Icon2 sits here, after Icon19, only because of the text ordering of the names. Its value is
    /// the digit 1, following the same N-1 rule as the other digit members.
    /// </summary>
    public const string Icon2 = "1";

    public const string Icon20 = "i";

    public const string Icon21 = "j";

    public const string Icon22 = "k";

    public const string Icon23 = "l";

    public const string Icon24 = "m";

    public const string Icon25 = "n";

    public const string Icon26 = "o";

    public const string Icon27 = "p";

    public const string Icon28 = "q";

    public const string Icon29 = "r";

    public const string Icon3 = "2";

    public const string Icon30 = "s";

    public const string Icon31 = "t";

    public const string Icon32 = "u";

    public const string Icon33 = "v";

    public const string Icon34 = "w";

    public const string Icon35 = "x";

    public const string Icon36 = "y";

    /// <summary>
    /// Icon37 closes the letter range: 37 - 12 = 25, the offset of z from a. The group therefore
    /// covers 10 digits, 1 underscore and 26 letters, 37 members in all. Every one of these values
    /// has Length 1.
    /// </summary>
    public const string Icon37 = "z";

    /// <summary>
    /// The remaining digit members, Icon4 to Icon9, follow Icon37 because of the name ordering.
    /// Icon4 holds 3 and Icon9 holds 8, again N-1.
    /// </summary>
    public const string Icon4 = "3";

    public const string Icon5 = "4";

    public const string Icon6 = "5";

    public const string Icon7 = "6";

    public const string Icon8 = "7";

    public const string Icon9 = "8";

    public const string Error = "\uE000";

    public const string Error_outline = "\uE001";

    public const string Warning = "\uE002";

    public const string Add_alert = "\uE003";

    public const string Notification_important = "\uE004";

    /// <summary>
    /// The opening run climbs from E000 to E004 and then resumes at E019 with Album; this run does
    /// not use E005 to E018. Several of those code points appear much later: Qr_code_2 at E00A,
    /// Flutter_dash at E00B, and the Align_ and distribute members between E00C and E015. Code that
    /// assumes the list is dense or sorted by value would miss them.
    /// </summary>
    public const string Album = "\uE019";

    public const string Av_timer = "\uE01B";

    public const string Closed_caption = "\uE01C";

    public const string Equalizer = "\uE01D";

    public const string Explicit = "\uE01E";

    public const string Fast_forward = "\uE01F";

    public const string Fast_rewind = "\uE020";

    public const string Games = "\uE021";

    public const string Hearing = "\uE023";

    public const string High_quality = "\uE024";

    public const string Loop = "\uE028";

    public const string Mic = "\uE029";

    public const string Mic_none = "\uE02A";

    public const string Mic_off = "\uE02B";

    public const string Movie = "\uE02C";

    public const string My_library_add = "\uE02E";

    public const string My_library_books = "\uE02F";

    public const string My_library_music = "\uE030";

    public const string New_releases = "\uE031";

    public const string Not_interested = "\uE033";

    public const string Pause = "\uE034";

    public const string Pause_circle_filled = "\uE035";

    public const string Pause_circle_outline = "\uE036";

    public const string Play_arrow = "\uE037";

    public const string Play_circle_filled = "\uE038";

    public const string Play_circle_outline = "\uE039";

    public const string Playlist_add = "\uE03B";

    public const string Queue = "\uE03C";

    public const string Queue_music = "\uE03D";

    public const string Radio = "\uE03E";

    public const string Recent_actors = "\uE03F";

    public const string Repeat = "\uE040";

    public const string Repeat_one = "\uE041";

    public const string Replay = "\uE042";

    public const string Shuffle = "\uE043";

    public const string Skip_next = "\uE044";

    public const string Skip_previous = "\uE045";

    public const string Snooze = "\uE046";

    public const string Stop = "\uE047";

    public const string Subtitles = "\uE048";

    public const string Surround_sound = "\uE049";

    public const string Video_library = "\uE04A";

    public const string Videocam = "\uE04B";

    public const string Videocam_off = "\uE04C";

    public const string Volume_down = "\uE04D";

    public const string Volume_mute = "\uE04E";

    public const string Volume_off = "\uE04F";

    public const string Volume_up = "\uE050";

    public const string Web = "\uE051";

    public const string Hd = "\uE052";

    public const string Sort_by_alpha = "\uE053";

    public const string Airplay = "\uE055";

    public const string Forward_10 = "\uE056";

    public const string Forward_30 = "\uE057";

    public const string Forward_5 = "\uE058";

    public const string Replay_10 = "\uE059";

    public const string Replay_30 = "\uE05A";

    public const string Replay_5 = "\uE05B";

    public const string Add_to_queue = "\uE05C";

    public const string Fiber_dvr = "\uE05D";

    public const string Fiber_new = "\uE05E";

    public const string Playlist_play = "\uE05F";

    public const string Art_track = "\uE060";

    public const string Fiber_manual_record = "\uE061";

    public const string Fiber_smart_record = "\uE062";

    public const string Music_video = "\uE063";

    public const string Subscriptions = "\uE064";

    public const string Playlist_add_check = "\uE065";

    public const string Queue_play_next = "\uE066";

    public const string Remove_from_queue = "\uE067";

    public const string Slow_motion_video = "\uE068";

    public const string Web_asset = "\uE069";

    public const string Fiber_pin = "\uE06A";

    public const string Branding_watermark = "\uE06B";

    public const string Call_to_action = "\uE06C";

    public const string Featured_play_list = "\uE06D";

    public const string Featured_video = "\uE06E";

    public const string Note = "\uE06F";

    public const string Video_call = "\uE070";

    public const string Video_label = "\uE071";

    /// <summary>
    /// A name that would start with a digit takes a leading underscore, because a C# identifier
    /// cannot begin with a digit. _360, _3d_rotation and the _10k to _9mp run below follow the same
    /// pattern. The underscore is part of the name, so callers write MaterialIcon._4k. This member
    /// is distinct from _4k_plus, which is declared much later with a different value.
    /// </summary>
    public const string _4k = "\uE072";

    public const string Missed_video_call = "\uE073";

    public const string Control_camera = "\uE074";

    /// <summary>
    /// Values jump here from E074 to E0AF, starting a new ascending run that ends with Lightbulb at
    /// E0F0. Inside a run, values rise by one or by small skips, so a neighbouring line usually has
    /// a nearby code point. That is only how this listing is arranged: nothing enforces it, and
    /// later parts of the class do not keep it.
    /// </summary>
    public const string Business = "\uE0AF";

    public const string Call = "\uE0B0";

    public const string Call_end = "\uE0B1";

    public const string Call_made = "\uE0B2";

    public const string Call_merge = "\uE0B3";

    public const string Call_missed = "\uE0B4";

    public const string Call_received = "\uE0B5";

    public const string Call_split = "\uE0B6";

    public const string Chat = "\uE0B7";

    public const string Clear_all = "\uE0B8";

    public const string Comment = "\uE0B9";

    public const string Contacts = "\uE0BA";

    public const string Dialer_sip = "\uE0BB";

    public const string Dialpad = "\uE0BC";

    public const string Email = "\uE0BE";

    public const string Forum = "\uE0BF";

    public const string Import_export = "\uE0C3";

    public const string Invert_colors_off = "\uE0C4";

    public const string Live_help = "\uE0C6";

    public const string Location_off = "\uE0C7";

    public const string Location_on = "\uE0C8";

    public const string Message = "\uE0C9";

    public const string Messenger = "\uE0CA";

    public const string Messenger_outline = "\uE0CB";

    public const string No_sim = "\uE0CC";

    public const string Phone = "\uE0CD";

    public const string Portable_wifi_off = "\uE0CE";

    public const string Quick_contacts_dialer = "\uE0CF";

    public const string Quick_contacts_mail = "\uE0D0";

    public const string Ring_volume = "\uE0D1";

    public const string Speaker_phone = "\uE0D2";

    public const string Stay_current_landscape = "\uE0D3";

    public const string Stay_current_portrait = "\uE0D4";

    public const string Stay_primary_landscape = "\uE0D5";

    public const string Stay_primary_portrait = "\uE0D6";

    public const string Swap_calls = "\uE0D7";

    public const string Textsms = "\uE0D8";

    public const string Voicemail = "\uE0D9";

    public const string Vpn_key = "\uE0DA";

    public const string Phonelink_erase = "\uE0DB";

    public const string Phonelink_lock = "\uE0DC";

    public const string Phonelink_ring = "\uE0DD";

    public const string Phonelink_setup = "\uE0DE";

    public const string Present_to_all = "\uE0DF";

    public const string Import_contacts = "\uE0E0";

    public const string Mail_outline = "\uE0E1";

    public const string Screen_share = "\uE0E2";

    public const string Stop_screen_share = "\uE0E3";

    public const string Call_missed_outgoing = "\uE0E4";

    public const string Rss_feed = "\uE0E5";

    public const string Alternate_email = "\uE0E6";

    public const string Mobile_screen_share = "\uE0E7";

    public const string Add_call = "\uE0E8";

    public const string Cancel_presentation = "\uE0E9";

    public const string Pause_presentation = "\uE0EA";

    public const string Unsubscribe = "\uE0EB";

    public const string Cell_wifi = "\uE0EC";

    public const string Sentiment_satisfied_alt = "\uE0ED";

    public const string List_alt = "\uE0EE";

    public const string Domain_disabled = "\uE0EF";

    public const string Lightbulb = "\uE0F0";

    /// <summary>
    /// Another run starts at E145 with Add and climbs to E179 with Inventory. The gap from E0F1 to
    /// E144 is not used anywhere in this run.
    /// </summary>
    public const string Add = "\uE145";

    public const string Add_box = "\uE146";

    public const string Add_circle = "\uE147";

    public const string Add_circle_outline = "\uE148";

    public const string Archive = "\uE149";

    public const string Backspace = "\uE14A";

    public const string Block = "\uE14B";

    public const string Clear = "\uE14C";

    public const string Content_copy = "\uE14D";

    public const string Content_cut = "\uE14E";

    public const string Content_paste = "\uE14F";

    public const string Create = "\uE150";

    public const string Drafts = "\uE151";

    public const string Filter_list = "\uE152";

    public const string Flag = "\uE153";

    public const string Forward = "\uE154";

    public const string Gesture = "\uE155";

    public const string Inbox = "\uE156";

    public const string Link = "\uE157";

    public const string Mail = "\uE158";

    public const string Markunread = "\uE159";

    public const string Redo = "\uE15A";

    public const string Remove = "\uE15B";

    public const string Remove_circle = "\uE15C";

    public const string Remove_circle_outline = "\uE15D";

    public const string Reply = "\uE15E";

    public const string Reply_all = "\uE15F";

    public const string Report = "\uE160";

    public const string Save = "\uE161";

    public const string Select_all = "\uE162";

    public const string Send = "\uE163";

    public const string Sort = "\uE164";

    public const string Text_format = "\uE165";

    public const string Undo = "\uE166";

    public const string Font_download = "\uE167";

    public const string Move_to_inbox = "\uE168";

    public const string Unarchive = "\uE169";

    public const string Next_week = "\uE16A";

    public const string Weekend = "\uE16B";

    public const string Delete_sweep = "\uE16C";

    public const string Low_priority = "\uE16D";

    public const string Outlined_flag = "\uE16E";

    public const string Link_off = "\uE16F";

    public const string Report_off = "\uE170";

    public const string Save_alt = "\uE171";

    public const string Ballot = "\uE172";

    public const string File_copy = "\uE173";

    public const string How_to_reg = "\uE174";

    public const string How_to_vote = "\uE175";

    public const string Waves = "\uE176";

    public const string Where_to_vote = "\uE177";

    public const string Add_link = "\uE178";

    /// <summary>
    /// Inventory holds E179, while Inventory_2, declared much later, holds E1A1. They are separate
    /// constants with separate values, so using one in place of the other changes which code point
    /// ends up in the text.
    /// </summary>
    public const string Inventory = "\uE179";

    /// <summary>
    /// A run from E190 starts here. It ends at E202 with Signal_cellular_alt and skips some code
    /// points along the way, such as E196 to E19B and E19D to E1A2. Some of the skipped values,
    /// like E1A0 for Workspaces and E1A2 for Pause_circle, are used by members declared much later.
    /// </summary>
    public const string Access_alarm = "\uE190";

    public const string Access_alarms = "\uE191";

    public const string Access_time = "\uE192";

    public const string Add_alarm = "\uE193";

    public const string Airplanemode_off = "\uE194";

    public const string Airplanemode_on = "\uE195";

    public const string Battery_alert = "\uE19C";

    public const string Battery_charging_full = "\uE1A3";

    public const string Battery_full = "\uE1A4";

    public const string Battery_std = "\uE1A5";

    public const string Battery_unknown = "\uE1A6";

    public const string Bluetooth = "\uE1A7";

    public const string Bluetooth_connected = "\uE1A8";

    public const string Bluetooth_disabled = "\uE1A9";

    public const string Bluetooth_searching = "\uE1AA";

    public const string Brightness_auto = "\uE1AB";

    public const string Brightness_high = "\uE1AC";

    public const string Brightness_low = "\uE1AD";

    public const string Brightness_medium = "\uE1AE";

    public const string Data_usage = "\uE1AF";

    public const string Developer_mode = "\uE1B0";

    public const string Devices = "\uE1B1";

    public const string Dvr = "\uE1B2";

    public const string Gps_fixed = "\uE1B3";

    public const string Gps_not_fixed = "\uE1B4";

    public const string Gps_off = "\uE1B5";

    public const string Location_disabled = "\uE1B6";

    public const string Location_searching = "\uE1B7";

    public const string Multitrack_audio = "\uE1B8";

    public const string Network_cell = "\uE1B9";

    public const string Network_wifi = "\uE1BA";

    public const string Nfc = "\uE1BB";

    public const string Wallpaper = "\uE1BC";

    public const string Widgets = "\uE1BD";

    public const string Screen_lock_landscape = "\uE1BE";

    public const string Screen_lock_portrait = "\uE1BF";

    public const string Screen_lock_rotation = "\uE1C0";

    public const string Screen_rotation = "\uE1C1";

    public const string Sd_storage = "\uE1C2";

    public const string Settings_system_daydream = "\uE1C3";

    /// <summary>
    /// Digits inside a name need no underscore prefix: only the first character of an identifier
    /// must not be a digit. In this part, neighbouring names with different numbers, such as
    /// Signal_cellular_4_bar at E1C8 and Signal_cellular_connected_no_internet_4_bar at E1CD, are
    /// several code points apart. The number in a name says nothing about the value.
    /// </summary>
    public const string Signal_cellular_4_bar = "\uE1C8";

    public const string Signal_cellular_connected_no_internet_4_bar = "\uE1CD";

    public const string Signal_cellular_no_sim = "\uE1CE";

    public const string Signal_cellular_null = "\uE1CF";

    public const string Signal_cellular_off = "\uE1D0";

    public const string Signal_wifi_4_bar = "\uE1D8";

    public const string Signal_wifi_4_bar_lock = "\uE1D9";

    public const string Signal_wifi_off = "\uE1DA";

    public const string Storage = "\uE1DB";

    public const string Usb = "\uE1E0";

    public const string Wifi_lock = "\uE1E1";

    public const string Wifi_tethering = "\uE1E2";

    public const string Add_to_home_screen = "\uE1FE";

    public const string Device_thermostat = "\uE1FF";

    public const string Mobile_friendly = "\uE200";

    public const string Mobile_off = "\uE201";

    public const string Signal_cellular_alt = "\uE202";

    /// <summary>
    /// A run from E226 to E26C starts here. It runs in unbroken steps of one as far as E26C, so
    /// each line's value is exactly one more than the line before.
    /// </summary>
    public const string Attach_file = "\uE226";

    public const string Attach_money = "\uE227";

    public const string Border_all = "\uE228";

    public const string Border_bottom = "\uE229";

    public const string Border_clear = "\uE22A";

    public const string Border_color = "\uE22B";

    public const string Border_horizontal = "\uE22C";

    public const string Border_inner = "\uE22D";

    public const string Border_left = "\uE22E";

    public const string Border_outer = "\uE22F";

    public const string Border_right = "\uE230";

    public const string Border_style = "\uE231";

    public const string Border_top = "\uE232";

    public const string Border_vertical = "\uE233";

    public const string Format_align_center = "\uE234";

    public const string Format_align_justify = "\uE235";

    public const string Format_align_left = "\uE236";

    public const string Format_align_right = "\uE237";

    public const string Format_bold = "\uE238";

    public const string Format_clear = "\uE239";

    public const string Format_color_fill = "\uE23A";

    public const string Format_color_reset = "\uE23B";

    public const string Format_color_text = "\uE23C";

    public const string Format_indent_decrease = "\uE23D";

    public const string Format_indent_increase = "\uE23E";

    public const string Format_italic = "\uE23F";

    public const string Format_line_spacing = "\uE240";

    public const string Format_list_bulleted = "\uE241";

    public const string Format_list_numbered = "\uE242";

    public const string Format_paint = "\uE243";

    public const string Format_quote = "\uE244";

    public const string Format_size = "\uE245";

    public const string Format_strikethrough = "\uE246";

    public const string Format_textdirection_l_to_r = "\uE247";

    public const string Format_textdirection_r_to_l = "\uE248";

    public const string Format_underlined = "\uE249";

    public const string Functions = "\uE24A";

    public const string Insert_chart = "\uE24B";

    public const string Insert_comment = "\uE24C";

    public const string Insert_drive_file = "\uE24D";

    public const string Insert_emoticon = "\uE24E";

    public const string Insert_invitation = "\uE24F";

    public const string Insert_link = "\uE250";

    public const string Insert_photo = "\uE251";

    public const string Merge_type = "\uE252";

    public const string Mode_comment = "\uE253";

    public const string Mode_edit = "\uE254";

    public const string Publish = "\uE255";

    public const string Space_bar = "\uE256";

    public const string Strikethrough_s = "\uE257";

    public const string Vertical_align_bottom = "\uE258";

    public const string Vertical_align_center = "\uE259";

    public const string Vertical_align_top = "\uE25A";

    public const string Wrap_text = "\uE25B";

    public const string Money_off = "\uE25C";

    public const string Drag_handle = "\uE25D";

    public const string Format_shapes = "\uE25E";

    public const string Highlight = "\uE25F";

    public const string Linear_scale = "\uE260";

    public const string Short_text = "\uE261";

    public const string Text_fields = "\uE262";

    public const string Monetization_on = "\uE263";

    public const string Title = "\uE264";

    public const string Table_chart = "\uE265";

    public const string Add_comment = "\uE266";

    public const string Format_list_numbered_rtl = "\uE267";

    public const string Scatter_plot = "\uE268";

    public const string Score = "\uE269";

    public const string Insert_chart_outlined = "\uE26A";

    public const string Bar_chart = "\uE26B";

    public const string Notes = "\uE26C";

    /// <summary>
    /// The run from E2BC to E2CC is short and skips E2C5, E2CA and E2CB.
    /// </summary>
    public const string Attachment = "\uE2BC";

    public const string Cloud = "\uE2BD";

    public const string Cloud_circle = "\uE2BE";

    public const string Cloud_done = "\uE2BF";

    public const string Cloud_download = "\uE2C0";

    public const string Cloud_off = "\uE2C1";

    public const string Cloud_queue = "\uE2C2";

    public const string Cloud_upload = "\uE2C3";

    public const string File_download = "\uE2C4";

    public const string File_upload = "\uE2C6";

    public const string Folder = "\uE2C7";

    public const string Folder_open = "\uE2C8";

    public const string Folder_shared = "\uE2C9";

    public const string Create_new_folder = "\uE2CC";

    /// <summary>
    /// The run from E307 to E33A skips E309 and E319, then continues one code point per line.
    /// </summary>
    public const string Cast = "\uE307";

    public const string Cast_connected = "\uE308";

    public const string Computer = "\uE30A";

    public const string Desktop_mac = "\uE30B";

    public const string Desktop_windows = "\uE30C";

    public const string Developer_board = "\uE30D";

    public const string Dock = "\uE30E";

    public const string Gamepad = "\uE30F";

    public const string Headset = "\uE310";

    public const string Headset_mic = "\uE311";

    public const string Keyboard = "\uE312";

    public const string Keyboard_arrow_down = "\uE313";

    public const string Keyboard_arrow_left = "\uE314";

    public const string Keyboard_arrow_right = "\uE315";

    public const string Keyboard_arrow_up = "\uE316";

    public const string Keyboard_backspace = "\uE317";

    public const string Keyboard_capslock = "\uE318";

    public const string Keyboard_hide = "\uE31A";

    public const string Keyboard_return = "\uE31B";

    public const string Keyboard_tab = "\uE31C";

    public const string Keyboard_voice = "\uE31D";

    public const string Laptop = "\uE31E";

    public const string Laptop_chromebook = "\uE31F";

    public const string Laptop_mac = "\uE320";

    public const string Laptop_windows = "\uE321";

    public const string Memory = "\uE322";

    public const string Mouse = "\uE323";

    public const string Phone_android = "\uE324";

    public const string Phone_iphone = "\uE325";

    public const string Phonelink = "\uE326";

    public const string Phonelink_off = "\uE327";

    public const string Router = "\uE328";

    public const string Scanner = "\uE329";

    public const string Security = "\uE32A";

    public const string Sim_card = "\uE32B";

    public const string Smartphone = "\uE32C";

    public const string Speaker = "\uE32D";

    public const string Speaker_group = "\uE32E";

    public const string Tablet = "\uE32F";

    public const string Tablet_android = "\uE330";

    public const string Tablet_mac = "\uE331";

    public const string Toys = "\uE332";

    public const string Tv = "\uE333";

    public const string Watch = "\uE334";

    public const string Device_hub = "\uE335";

    public const string Power_input = "\uE336";

    public const string Devices_other = "\uE337";

    public const string Videogame_asset = "\uE338";

    public const string Device_unknown = "\uE339";

    public const string Headset_off = "\uE33A";

    /// <summary>
    /// The run from E39D to E440 is long and mostly dense. Where names share a prefix, the lines
    /// follow the values rather than the names, as the Crop and Filter members below show.
    /// </summary>
    public const string Add_to_photos = "\uE39D";

    public const string Adjust = "\uE39E";

    public const string Assistant = "\uE39F";

    public const string Assistant_photo = "\uE3A0";

    public const string Audiotrack = "\uE3A1";

    public const string Blur_circular = "\uE3A2";

    public const string Blur_linear = "\uE3A3";

    public const string Blur_off = "\uE3A4";

    public const string Blur_on = "\uE3A5";

    public const string Brightness_1 = "\uE3A6";

    public const string Brightness_2 = "\uE3A7";

    public const string Brightness_3 = "\uE3A8";

    public const string Brightness_4 = "\uE3A9";

    public const string Brightness_5 = "\uE3AA";

    public const string Brightness_6 = "\uE3AB";

    public const string Brightness_7 = "\uE3AC";

    public const string Broken_image = "\uE3AD";

    public const string Brush = "\uE3AE";

    public const string Camera = "\uE3AF";

    public const string Camera_alt = "\uE3B0";

    public const string Camera_front = "\uE3B1";

    public const string Camera_rear = "\uE3B2";

    public const string Camera_roll = "\uE3B3";

    public const string Center_focus_strong = "\uE3B4";

    public const string Center_focus_weak = "\uE3B5";

    public const string Collections = "\uE3B6";

    public const string Color_lens = "\uE3B7";

    public const string Colorize = "\uE3B8";

    public const string Compare = "\uE3B9";

    public const string Control_point = "\uE3BA";

    public const string Control_point_duplicate = "\uE3BB";

    /// <summary>
    /// Crop_16_9 (E3BC) and Crop_3_2 (E3BD) come before plain Crop (E3BE) because the lines follow
    /// ascending values, not names. A reader looking for a name by its place in the alphabet will
    /// not find it by position here.
    /// </summary>
    public const string Crop_16_9 = "\uE3BC";

    public const string Crop_3_2 = "\uE3BD";

    public const string Crop = "\uE3BE";

    public const string Crop_5_4 = "\uE3BF";

    public const string Crop_7_5 = "\uE3C0";

    public const string Crop_din = "\uE3C1";

    public const string Crop_free = "\uE3C2";

    public const string Crop_landscape = "\uE3C3";

    public const string Crop_original = "\uE3C4";

    public const string Crop_portrait = "\uE3C5";

    public const string Crop_square = "\uE3C6";

    public const string Dehaze = "\uE3C7";

    public const string Details = "\uE3C8";

    public const string Edit = "\uE3C9";

    public const string Exposure = "\uE3CA";

    public const string Exposure_neg_1 = "\uE3CB";

    public const string Exposure_neg_2 = "\uE3CC";

    public const string Exposure_plus_1 = "\uE3CD";

    public const string Exposure_plus_2 = "\uE3CE";

    public const string Exposure_zero = "\uE3CF";

    public const string Filter_1 = "\uE3D0";

    public const string Filter_2 = "\uE3D1";

    public const string Filter_3 = "\uE3D2";

    /// <summary>
    /// Filter holds E3D3, between Filter_3 (E3D2) and Filter_4 (E3D4). Again the value, not the
    /// name, decides the position.
    /// </summary>
    public const string Filter = "\uE3D3";

    public const string Filter_4 = "\uE3D4";

    public const string Filter_5 = "\uE3D5";

    public const string Filter_6 = "\uE3D6";

    public const string Filter_7 = "\uE3D7";

    public const string Filter_8 = "\uE3D8";

    public const string Filter_9 = "\uE3D9";

    public const string Filter_9_plus = "\uE3DA";

    public const string Filter_b_and_w = "\uE3DB";

    public const string Filter_center_focus = "\uE3DC";

    public const string Filter_drama = "\uE3DD";

    public const string Filter_frames = "\uE3DE";

    public const string Filter_hdr = "\uE3DF";

    public const string Filter_none = "\uE3E0";

    public const string Filter_tilt_shift = "\uE3E2";

    public const string Filter_vintage = "\uE3E3";

    public const string Flare = "\uE3E4";

    public const string Flash_auto = "\uE3E5";

    public const string Flash_off = "\uE3E6";

    public const string Flash_on = "\uE3E7";

    public const string Flip = "\uE3E8";

    public const string Gradient = "\uE3E9";

    public const string Grain = "\uE3EA";

    public const string Grid_off = "\uE3EB";

    public const string Grid_on = "\uE3EC";

    public const string Hdr_off = "\uE3ED";

    public const string Hdr_on = "\uE3EE";

    public const string Hdr_strong = "\uE3F1";

    public const string Hdr_weak = "\uE3F2";

    public const string Healing = "\uE3F3";

    public const string Image = "\uE3F4";

    public const string Image_aspect_ratio = "\uE3F5";

    public const string Iso = "\uE3F6";

    public const string Landscape = "\uE3F7";

    public const string Leak_add = "\uE3F8";

    public const string Leak_remove = "\uE3F9";

    public const string Lens = "\uE3FA";

    /// <summary>
    /// Looks_3 (E3FB) comes before Looks (E3FC) for the same reason. Looks_one and Looks_two,
    /// spelled out rather than numbered, take E400 and E401 further down.
    /// </summary>
    public const string Looks_3 = "\uE3FB";

    public const string Looks = "\uE3FC";

    public const string Looks_4 = "\uE3FD";

    public const string Looks_5 = "\uE3FE";

    public const string Looks_6 = "\uE3FF";

    public const string Looks_one = "\uE400";

    public const string Looks_two = "\uE401";

    public const string Loupe = "\uE402";

    public const string Monochrome_photos = "\uE403";

    public const string Movie_creation = "\uE404";

    public const string Music_note = "\uE405";

    public const string Nature = "\uE406";

    public const string Nature_people = "\uE407";

    public const string Navigate_before = "\uE408";

    public const string Navigate_next = "\uE409";

    public const string Palette = "\uE40A";

    public const string Panorama = "\uE40B";

    public const string Panorama_fisheye = "\uE40C";

    public const string Panorama_horizontal = "\uE40D";

    public const string Panorama_vertical = "\uE40E";

    public const string Panorama_wide_angle = "\uE40F";

    public const string Photo = "\uE410";

    public const string Photo_album = "\uE411";

    public const string Photo_camera = "\uE412";

    public const string Photo_library = "\uE413";

    public const string Picture_as_pdf = "\uE415";

    public const string Portrait = "\uE416";

    public const string Remove_red_eye = "\uE417";

    public const string Rotate_90_degrees_ccw = "\uE418";

    public const string Rotate_left = "\uE419";

    public const string Rotate_right = "\uE41A";

    public const string Slideshow = "\uE41B";

    public const string Straighten = "\uE41C";

    public const string Style = "\uE41D";

    public const string Switch_camera = "\uE41E";

    public const string Switch_video = "\uE41F";

    public const string Tag_faces = "\uE420";

    public const string Texture = "\uE421";

    public const string Timelapse = "\uE422";

    public const string Timer_10 = "\uE423";

    public const string Timer_3 = "\uE424";

    public const string Timer = "\uE425";

    public const string Timer_off = "\uE426";

    public const string Tonality = "\uE427";

    public const string Transform = "\uE428";

    public const string Tune = "\uE429";

    public const string View_comfy = "\uE42A";

    public const string View_compact = "\uE42B";

    public const string Wb_auto = "\uE42C";

    public const string Wb_cloudy = "\uE42D";

    public const string Wb_incandescent = "\uE42E";

    public const string Wb_sunny = "\uE430";

    public const string Collections_bookmark = "\uE431";

    public const string Photo_size_select_actual = "\uE432";

    public const string Photo_size_select_large = "\uE433";

    public const string Photo_size_select_small = "\uE434";

    public const string Vignette = "\uE435";

    public const string Wb_iridescent = "\uE436";

    public const string Crop_rotate = "\uE437";

    public const string Linked_camera = "\uE438";

    public const string Add_a_photo = "\uE439";

    public const string Movie_filter = "\uE43A";

    public const string Photo_filter = "\uE43B";

    public const string Burst_mode = "\uE43C";

    public const string Shutter_speed = "\uE43D";

    public const string Add_photo_alternate = "\uE43E";

    public const string Image_search = "\uE43F";

    public const string Music_off = "\uE440";

    /// <summary>
    /// A run from E52D to E57D starts here. It skips E537 and E538 after Directions_walk, then
    /// steps by one up to Money.
    /// </summary>
    public const string Beenhere = "\uE52D";

    public const string Directions = "\uE52E";

    public const string Directions_bike = "\uE52F";

    public const string Directions_bus = "\uE530";

    public const string Directions_car = "\uE531";

    public const string Directions_ferry = "\uE532";

    public const string Directions_subway = "\uE533";

    public const string Directions_train = "\uE534";

    public const string Directions_transit = "\uE535";

    public const string Directions_walk = "\uE536";

    public const string Flight = "\uE539";

    public const string Hotel = "\uE53A";

    public const string Layers = "\uE53B";

    public const string Layers_clear = "\uE53C";

    public const string Local_airport = "\uE53D";

    public const string Local_atm = "\uE53E";

    public const string Local_attraction = "\uE53F";

    public const string Local_bar = "\uE540";

    public const string Local_cafe = "\uE541";

    public const string Local_car_wash = "\uE542";

    public const string Local_convenience_store = "\uE543";

    public const string Local_drink = "\uE544";

    public const string Local_florist = "\uE545";

    public const string Local_gas_station = "\uE546";

    public const string Local_grocery_store = "\uE547";

    public const string Local_hospital = "\uE548";

    public const string Local_hotel = "\uE549";

    public const string Local_laundry_service = "\uE54A";

    public const string Local_library = "\uE54B";

    public const string Local_mall = "\uE54C";

    public const string Local_movies = "\uE54D";

    public const string Local_offer = "\uE54E";

    public const string Local_parking = "\uE54F";

    public const string Local_pharmacy = "\uE550";

    public const string Local_phone = "\uE551";

    public const string Local_pizza = "\uE552";

    public const string Local_play = "\uE553";

    public const string Local_post_office = "\uE554";

    public const string Local_printshop = "\uE555";

    public const string Local_restaurant = "\uE556";

    public const string Local_see = "\uE557";

    public const string Local_shipping = "\uE558";

    public const string Local_taxi = "\uE559";

    public const string Person_pin = "\uE55A";

    public const string Map = "\uE55B";

    public const string My_location = "\uE55C";

    public const string Navigation = "\uE55D";

    public const string Pin_drop = "\uE55E";

    public const string Place = "\uE55F";

    public const string Rate_review = "\uE560";

    public const string Restaurant_menu = "\uE561";

    public const string Satellite = "\uE562";

    public const string Store_mall_directory = "\uE563";

    public const string Terrain = "\uE564";

    public const string Traffic = "\uE565";

    public const string Directions_run = "\uE566";

    public const string Add_location = "\uE567";

    public const string Edit_location = "\uE568";

    public const string Near_me = "\uE569";

    public const string Person_pin_circle = "\uE56A";

    public const string Zoom_out_map = "\uE56B";

    public const string Restaurant = "\uE56C";

    public const string Ev_station = "\uE56D";

    public const string Streetview = "\uE56E";

    public const string Subway = "\uE56F";

    public const string Train = "\uE570";

    public const string Tram = "\uE571";

    public const string Transfer_within_a_station = "\uE572";

    public const string Atm = "\uE573";

    public const string Category = "\uE574";

    public const string Not_listed_location = "\uE575";

    public const string Departure_board = "\uE576";

    /// <summary>
    /// _360 takes E577 in the middle of this run; as with _4k, the leading underscore is only there
    /// to make a legal identifier.
    /// </summary>
    public const string _360 = "\uE577";

    public const string Edit_attributes = "\uE578";

    public const string Transit_enterexit = "\uE579";

    public const string Fastfood = "\uE57A";

    public const string Trip_origin = "\uE57B";

    public const string Compass_calibration = "\uE57C";

    public const string Money = "\uE57D";

    /// <summary>
    /// The run from E5C3 to E5E1 is dense. Its only gap is E5C2 before the start, so Apps to
    /// Arrow_forward_ios step by exactly one each line.
    /// </summary>
    public const string Apps = "\uE5C3";

    public const string Arrow_back = "\uE5C4";

    public const string Arrow_drop_down = "\uE5C5";

    public const string Arrow_drop_down_circle = "\uE5C6";

    public const string Arrow_drop_up = "\uE5C7";

    public const string Arrow_forward = "\uE5C8";

    public const string Cancel = "\uE5C9";

    public const string Check = "\uE5CA";

    public const string Chevron_left = "\uE5CB";

    public const string Chevron_right = "\uE5CC";

    public const string Close = "\uE5CD";

    public const string Expand_less = "\uE5CE";

    public const string Expand_more = "\uE5CF";

    public const string Fullscreen = "\uE5D0";

    public const string Fullscreen_exit = "\uE5D1";

    public const string Menu = "\uE5D2";

    public const string More_horiz = "\uE5D3";

    public const string More_vert = "\uE5D4";

    public const string Refresh = "\uE5D5";

    public const string Unfold_less = "\uE5D6";

    public const string Unfold_more = "\uE5D7";

    public const string Arrow_upward = "\uE5D8";

    public const string Subdirectory_arrow_left = "\uE5D9";

    public const string Subdirectory_arrow_right = "\uE5DA";

    public const string Arrow_downward = "\uE5DB";

    public const string First_page = "\uE5DC";

    public const string Last_page = "\uE5DD";

    public const string Arrow_left = "\uE5DE";

    public const string Arrow_right = "\uE5DF";

    public const string Arrow_back_ios = "\uE5E0";

    public const string Arrow_forward_ios = "\uE5E1";

    /// <summary>
    /// The run from E60E to E649 skips E621 and E622 after Phone_paused and is otherwise one step
    /// per line.
    /// </summary>
    public const string Adb = "\uE60E";

    public const string Bluetooth_audio = "\uE60F";

    public const string Disc_full = "\uE610";

    public const string Do_not_disturb_alt = "\uE611";

    public const string Do_not_disturb = "\uE612";

    public const string Drive_eta = "\uE613";

    public const string Event_available = "\uE614";

    public const string Event_busy = "\uE615";

    public const string Event_note = "\uE616";

    public const string Folder_special = "\uE617";

    public const string Mms = "\uE618";

    public const string More = "\uE619";

    public const string Network_locked = "\uE61A";

    public const string Phone_bluetooth_speaker = "\uE61B";

    public const string Phone_forwarded = "\uE61C";

    public const string Phone_in_talk = "\uE61D";

    public const string Phone_locked = "\uE61E";

    public const string Phone_missed = "\uE61F";

    public const string Phone_paused = "\uE620";

    public const string Sd_card = "\uE623";

    public const string Sim_card_alert = "\uE624";

    public const string Sms = "\uE625";

    public const string Sms_failed = "\uE626";

    public const string Sync = "\uE627";

    public const string Sync_disabled = "\uE628";

    public const string Sync_problem = "\uE629";

    public const string System_update = "\uE62A";

    public const string Tap_and_play = "\uE62B";

    public const string Time_to_leave = "\uE62C";

    public const string Vibration = "\uE62D";

    public const string Voice_chat = "\uE62E";

    public const string Vpn_lock = "\uE62F";

    public const string Airline_seat_flat = "\uE630";

    public const string Airline_seat_flat_angled = "\uE631";

    public const string Airline_seat_individual_suite = "\uE632";

    public const string Airline_seat_legroom_extra = "\uE633";

    public const string Airline_seat_legroom_normal = "\uE634";

    public const string Airline_seat_legroom_reduced = "\uE635";

    public const string Airline_seat_recline_extra = "\uE636";

    public const string Airline_seat_recline_normal = "\uE637";

    public const string Confirmation_number = "\uE638";

    public const string Live_tv = "\uE639";

    public const string Ondemand_video = "\uE63A";

    public const string Personal_video = "\uE63B";

    public const string Power = "\uE63C";

    public const string Wc = "\uE63D";

    public const string Wifi = "\uE63E";

    public const string Enhanced_encryption = "\uE63F";

    public const string Network_check = "\uE640";

    public const string No_encryption = "\uE641";

    public const string Rv_hookup = "\uE642";

    public const string Do_not_disturb_off = "\uE643";

    public const string Do_not_disturb_on = "\uE644";

    public const string Priority_high = "\uE645";

    public const string Power_off = "\uE646";

    public const string Tv_off = "\uE647";

    public const string Wifi_off = "\uE648";

    public const string Phone_callback = "\uE649";

    /// <summary>
    /// This short run from E6C4 to E6E1 has large steps between lines (E6C5, E6DD, E6DF, E6E1).
    /// Other chart members, such as Bar_chart at E26B, Area_chart at E770 and Candlestick_chart at
    /// EAD4, are declared elsewhere.
    /// </summary>
    public const string Pie_chart = "\uE6C4";

    public const string Pie_chart_outlined = "\uE6C5";

    public const string Bubble_chart = "\uE6DD";

    public const string Multiline_chart = "\uE6DF";

    public const string Show_chart = "\uE6E1";

    /// <summary>
    /// The run from E7E9 to E817 starts with a skip after Cake (E7E9 to E7EE). It skips again from
    /// Poll (E801) to Public (E80B), and Thumb_down_alt and Thumb_up_alt end it at E816 and E817.
    /// </summary>
    public const string Cake = "\uE7E9";

    public const string Domain = "\uE7EE";

    public const string Group = "\uE7EF";

    public const string Group_add = "\uE7F0";

    public const string Location_city = "\uE7F1";

    public const string Mood = "\uE7F2";

    public const string Mood_bad = "\uE7F3";

    public const string Notifications = "\uE7F4";

    public const string Notifications_none = "\uE7F5";

    public const string Notifications_off = "\uE7F6";

    public const string Notifications_on = "\uE7F7";

    public const string Notifications_paused = "\uE7F8";

    public const string Pages = "\uE7F9";

    public const string Party_mode = "\uE7FA";

    public const string People = "\uE7FB";

    public const string People_outline = "\uE7FC";

    public const string Person = "\uE7FD";

    public const string Person_add = "\uE7FE";

    public const string Person_outline = "\uE7FF";

    public const string Plus_one = "\uE800";

    public const string Poll = "\uE801";

    /// <summary>
    /// Public is a legal member name because C# keywords are all lowercase. The same holds for
    /// Class, Event, Lock and Try below. Their lowercase forms could not be member names without an
    /// @ prefix.
    /// </summary>
    public const string Public = "\uE80B";

    public const string School = "\uE80C";

    public const string Share = "\uE80D";

    public const string Whatshot = "\uE80E";

    public const string Sentiment_dissatisfied = "\uE811";

    public const string Sentiment_neutral = "\uE812";

    public const string Sentiment_satisfied = "\uE813";

    public const string Sentiment_very_dissatisfied = "\uE814";

    public const string Sentiment_very_satisfied = "\uE815";

    public const string Thumb_down_alt = "\uE816";

    public const string Thumb_up_alt = "\uE817";

    /// <summary>
    /// Check_box to Star_half fill E834 to E839 in order. Star_border (E83A) and Star_outline
    /// (F06F) are declared far below with separate values.
    /// </summary>
    public const string Check_box = "\uE834";

    public const string Check_box_outline_blank = "\uE835";

    public const string Radio_button_unchecked = "\uE836";

    public const string Radio_button_on = "\uE837";

    public const string Star = "\uE838";

    public const string Star_half = "\uE839";

    /// <summary>
    /// A long run starting at E84D with _3d_rotation ascends, with some skips, all the way to E979
    /// at _9mp and on to EA74. Within it, E852, E874, E8B7 and E8CF are among the code points this
    /// run does not use.
    /// </summary>
    public const string _3d_rotation = "\uE84D";

    public const string Accessibility = "\uE84E";

    public const string Account_balance = "\uE84F";

    public const string Account_balance_wallet = "\uE850";

    public const string Account_box = "\uE851";

    public const string Account_circle = "\uE853";

    public const string Add_shopping_cart = "\uE854";

    public const string Alarm = "\uE855";

    public const string Alarm_add = "\uE856";

    public const string Alarm_off = "\uE857";

    public const string Alarm_on = "\uE858";

    public const string Android = "\uE859";

    public const string Announcement = "\uE85A";

    public const string Aspect_ratio = "\uE85B";

    public const string Assessment = "\uE85C";

    public const string Assignment = "\uE85D";

    public const string Assignment_ind = "\uE85E";

    public const string Assignment_late = "\uE85F";

    public const string Assignment_return = "\uE860";

    public const string Assignment_returned = "\uE861";

    public const string Assignment_turned_in = "\uE862";

    public const string Autorenew = "\uE863";

    public const string Backup = "\uE864";

    public const string Book = "\uE865";

    public const string Bookmark = "\uE866";

    /// <summary>
    /// Bookmark_outline (E867) is one code point above Bookmark (E866). Bookmark_add,
    /// Bookmark_added and Bookmark_remove come much later, at E598 to E59A, and Bookmarks at E98B.
    /// </summary>
    public const string Bookmark_outline = "\uE867";

    public const string Bug_report = "\uE868";

    public const string Build = "\uE869";

    public const string Cached = "\uE86A";

    public const string Change_history = "\uE86B";

    public const string Check_circle = "\uE86C";

    public const string Chrome_reader_mode = "\uE86D";

    public const string Class = "\uE86E";

    public const string Code = "\uE86F";

    public const string Credit_card = "\uE870";

    public const string Dashboard = "\uE871";

    public const string Delete = "\uE872";

    public const string Description = "\uE873";

    public const string Dns = "\uE875";

    public const string Done = "\uE876";

    public const string Done_all = "\uE877";

    public const string Event = "\uE878";

    public const string Exit_to_app = "\uE879";

    public const string Explore = "\uE87A";

    public const string Extension = "\uE87B";

    public const string Face = "\uE87C";

    public const string Favorite = "\uE87D";

    /// <summary>
    /// Favorite_outline (E87E) follows Favorite (E87D). Name suffixes such as _outline, _off, _alt
    /// or a number each select a separate constant; none of them is derived from the base member in
    /// code.
    /// </summary>
    public const string Favorite_outline = "\uE87E";

    public const string Feedback = "\uE87F";

    public const string Find_in_page = "\uE880";

    public const string Find_replace = "\uE881";

    public const string Flip_to_back = "\uE882";

    public const string Flip_to_front = "\uE883";

    public const string Get_app = "\uE884";

    public const string Grade = "\uE885";

    public const string Group_work = "\uE886";

    public const string Help = "\uE887";

    public const string Highlight_remove = "\uE888";

    public const string History = "\uE889";

    public const string Home = "\uE88A";

    public const string Hourglass_empty = "\uE88B";

    public const string Hourglass_full = "\uE88C";

    public const string Https = "\uE88D";

    public const string Info = "\uE88E";

    public const string Info_outline = "\uE88F";

    public const string Input = "\uE890";

    public const string Invert_colors_on = "\uE891";

    public const string Label = "\uE892";

    public const string Label_outline = "\uE893";

    public const string Language = "\uE894";

    public const string Launch = "\uE895";

    public const string List = "\uE896";

    public const string Lock = "\uE897";

    public const string Lock_open = "\uE898";

    public const string Lock_outline = "\uE899";

    public const string Loyalty = "\uE89A";

    public const string Markunread_mailbox = "\uE89B";

    public const string Note_add = "\uE89C";

    public const string Open_in_browser = "\uE89D";

    public const string Open_in_new = "\uE89E";

    public const string Open_with = "\uE89F";

    public const string Pageview = "\uE8A0";

    public const string Payment = "\uE8A1";

    public const string Perm_camera_mic = "\uE8A2";

    public const string Perm_contact_calendar = "\uE8A3";

    public const string Perm_data_setting = "\uE8A4";

    public const string Perm_device_information = "\uE8A5";

    public const string Perm_identity = "\uE8A6";

    public const string Perm_media = "\uE8A7";

    public const string Perm_phone_msg = "\uE8A8";

    public const string Perm_scan_wifi = "\uE8A9";

    public const string Picture_in_picture = "\uE8AA";

    public const string Polymer = "\uE8AB";

    public const string Power_settings_new = "\uE8AC";

    public const string Print = "\uE8AD";

    public const string Query_builder = "\uE8AE";

    public const string Question_answer = "\uE8AF";

    public const string Receipt = "\uE8B0";

    public const string Redeem = "\uE8B1";

    public const string Report_problem = "\uE8B2";

    public const string Restore = "\uE8B3";

    public const string Room = "\uE8B4";

    public const string Schedule = "\uE8B5";

    public const string Search = "\uE8B6";

    /// <summary>
    /// Settings takes E8B8, skipping E8B7 after Search. Each Settings_ member that follows steps by
    /// one up to Settings_voice at E8C8.
    /// </summary>
    public const string Settings = "\uE8B8";

    public const string Settings_applications = "\uE8B9";

    public const string Settings_backup_restore = "\uE8BA";

    public const string Settings_bluetooth = "\uE8BB";

    public const string Settings_cell = "\uE8BC";

    public const string Settings_display = "\uE8BD";

    public const string Settings_ethernet = "\uE8BE";

    public const string Settings_input_antenna = "\uE8BF";

    public const string Settings_input_component = "\uE8C0";

    public const string Settings_input_composite = "\uE8C1";

    public const string Settings_input_hdmi = "\uE8C2";

    public const string Settings_input_svideo = "\uE8C3";

    public const string Settings_overscan = "\uE8C4";

    public const string Settings_phone = "\uE8C5";

    public const string Settings_power = "\uE8C6";

    public const string Settings_remote = "\uE8C7";

    public const string Settings_voice = "\uE8C8";

    public const string Shop = "\uE8C9";

    public const string Shop_two = "\uE8CA";

    public const string Shopping_basket = "\uE8CB";

    public const string Shopping_cart = "\uE8CC";

    public const string Speaker_notes = "\uE8CD";

    public const string Spellcheck = "\uE8CE";

    public const string Stars = "\uE8D0";

    public const string Store = "\uE8D1";

    public const string Subject = "\uE8D2";

    public const string Supervisor_account = "\uE8D3";

    public const string Swap_horiz = "\uE8D4";

    public const string Swap_vert = "\uE8D5";

    public const string Swap_vertical_circle = "\uE8D6";

    public const string System_update_tv = "\uE8D7";

    public const string Tab = "\uE8D8";

    public const string Tab_unselected = "\uE8D9";

    public const string Theaters = "\uE8DA";

    public const string Thumb_down = "\uE8DB";

    public const string Thumb_up = "\uE8DC";

    public const string Thumbs_up_down = "\uE8DD";

    public const string Toc = "\uE8DE";

    public const string Today = "\uE8DF";

    public const string Toll = "\uE8E0";

    public const string Track_changes = "\uE8E1";

    public const string Translate = "\uE8E2";

    public const string Trending_down = "\uE8E3";

    public const string Trending_neutral = "\uE8E4";

    public const string Trending_up = "\uE8E5";

    public const string Turned_in = "\uE8E6";

    public const string Turned_in_not = "\uE8E7";

    public const string Verified_user = "\uE8E8";

    public const string View_agenda = "\uE8E9";

    public const string View_array = "\uE8EA";

    public const string View_carousel = "\uE8EB";

    public const string View_column = "\uE8EC";

    public const string View_day = "\uE8ED";

    public const string View_headline = "\uE8EE";

    public const string View_list = "\uE8EF";

    public const string View_module = "\uE8F0";

    public const string View_quilt = "\uE8F1";

    public const string View_stream = "\uE8F2";

    public const string View_week = "\uE8F3";

    public const string Visibility = "\uE8F4";

    public const string Visibility_off = "\uE8F5";

    public const string Wallet_giftcard = "\uE8F6";

    public const string Wallet_membership = "\uE8F7";

    public const string Wallet_travel = "\uE8F8";

    public const string Work = "\uE8F9";

    public const string Youtube_searched_for = "\uE8FA";

    public const string Eject = "\uE8FB";

    public const string Enhance_photo_translate = "\uE8FC";

    public const string Help_outline = "\uE8FD";

    public const string Reorder = "\uE8FE";

    public const string Zoom_in = "\uE8FF";

    public const string Zoom_out = "\uE900";

    public const string Http = "\uE902";

    public const string Event_seat = "\uE903";

    public const string Flight_land = "\uE904";

    public const string Flight_takeoff = "\uE905";

    public const string Play_for_work = "\uE906";

    public const string Gif = "\uE908";

    public const string Indeterminate_check_box = "\uE909";

    public const string Offline_pin = "\uE90A";

    public const string All_out = "\uE90B";

    public const string Copyright = "\uE90C";

    public const string Fingerprint = "\uE90D";

    public const string Gavel = "\uE90E";

    /// <summary>
    /// Lightbulb_outline (E90F) is far from Lightbulb (E0F0) and Lightbulb_circle (EBFE). The three
    /// names share a stem but not a range of values.
    /// </summary>
    public const string Lightbulb_outline = "\uE90F";

    public const string Picture_in_picture_alt = "\uE911";

    public const string Important_devices = "\uE912";

    public const string Touch_app = "\uE913";

    public const string Accessible = "\uE914";

    public const string Compare_arrows = "\uE915";

    public const string Date_range = "\uE916";

    public const string Donut_large = "\uE917";

    public const string Donut_small = "\uE918";

    public const string Line_style = "\uE919";

    public const string Line_weight = "\uE91A";

    public const string Motorcycle = "\uE91B";

    public const string Opacity = "\uE91C";

    public const string Pets = "\uE91D";

    public const string Pregnant_woman = "\uE91E";

    public const string Record_voice_over = "\uE91F";

    public const string Rounded_corner = "\uE920";

    public const string Rowing = "\uE921";

    public const string Timeline = "\uE922";

    public const string Update = "\uE923";

    public const string Watch_later = "\uE924";

    public const string Pan_tool = "\uE925";

    public const string Euro_symbol = "\uE926";

    public const string G_translate = "\uE927";

    public const string Remove_shopping_cart = "\uE928";

    public const string Restore_page = "\uE929";

    public const string Speaker_notes_off = "\uE92A";

    public const string Delete_forever = "\uE92B";

    public const string Accessibility_new = "\uE92C";

    public const string Check_circle_outline = "\uE92D";

    public const string Delete_outline = "\uE92E";

    public const string Done_outline = "\uE92F";

    public const string Maximize = "\uE930";

    public const string Minimize = "\uE931";

    public const string Offline_bolt = "\uE932";

    public const string Swap_horizontal_circle = "\uE933";

    public const string Accessible_forward = "\uE934";

    public const string Calendar_today = "\uE935";

    public const string Calendar_view_day = "\uE936";

    public const string Label_important = "\uE937";

    public const string Restore_from_trash = "\uE938";

    public const string Supervised_user_circle = "\uE939";

    public const string Text_rotate_up = "\uE93A";

    public const string Text_rotate_vertical = "\uE93B";

    public const string Text_rotation_angledown = "\uE93C";

    public const string Text_rotation_angleup = "\uE93D";

    public const string Text_rotation_down = "\uE93E";

    public const string Text_rotation_none = "\uE93F";

    public const string Commute = "\uE940";

    public const string Arrow_right_alt = "\uE941";

    public const string Work_off = "\uE942";

    public const string Work_outline = "\uE943";

    public const string Drag_indicator = "\uE945";

    public const string Horizontal_split = "\uE947";

    public const string Label_important_outline = "\uE948";

    public const string Vertical_split = "\uE949";

    public const string Voice_over_off = "\uE94A";

    public const string Segment = "\uE94B";

    public const string Contact_support = "\uE94C";

    public const string Compress = "\uE94D";

    public const string Filter_list_alt = "\uE94E";

    public const string Expand = "\uE94F";

    public const string Edit_off = "\uE950";

    /// <summary>
    /// The _10k to _9mp run is sorted as text, one character at a time, and the values step by one
    /// per line in that same order. So _10k is E951, _19mp is E95B, and _1k comes next at E95C.
    /// Likewise _2k (E963) follows _24mp (E962) because, after _2, the character 4 sorts before k.
    /// </summary>
    public const string _10k = "\uE951";

    public const string _10mp = "\uE952";

    public const string _11mp = "\uE953";

    public const string _12mp = "\uE954";

    public const string _13mp = "\uE955";

    public const string _14mp = "\uE956";

    public const string _15mp = "\uE957";

    public const string _16mp = "\uE958";

    public const string _17mp = "\uE959";

    public const string _18mp = "\uE95A";

    public const string _19mp = "\uE95B";

    /// <summary>
    /// _1k and _1k_plus take E95C and E95D. Together with _2k to _9k and their _plus forms, they
    /// pair each k member with a _plus member one code point above it. For example, _5k is E96B and
    /// _5k_plus is E96C.
    /// </summary>
    public const string _1k = "\uE95C";

    public const string _1k_plus = "\uE95D";

    public const string _20mp = "\uE95E";

    public const string _21mp = "\uE95F";

    public const string _22mp = "\uE960";

    public const string _23mp = "\uE961";

    public const string _24mp = "\uE962";

    public const string _2k = "\uE963";

    public const string _2k_plus = "\uE964";

    public const string _2mp = "\uE965";

    public const string _3k = "\uE966";

    public const string _3k_plus = "\uE967";

    public const string _3mp = "\uE968";

    /// <summary>
    /// _4k_plus is E969, but _4k is not next to it: it was declared near the top at E072. In this
    /// run, the slot where _4k would fall in text order goes straight from _3mp (E968) to _4k_plus.
    /// </summary>
    public const string _4k_plus = "\uE969";

    public const string _4mp = "\uE96A";

    public const string _5k = "\uE96B";

    public const string _5k_plus = "\uE96C";

    public const string _5mp = "\uE96D";

    public const string _6k = "\uE96E";

    public const string _6k_plus = "\uE96F";

    public const string _6mp = "\uE970";

    public const string _7k = "\uE971";

    public const string _7k_plus = "\uE972";

    public const string _7mp = "\uE973";

    public const string _8k = "\uE974";

    public const string _8k_plus = "\uE975";

    public const string _8mp = "\uE976";

    public const string _9k = "\uE977";

    public const string _9k_plus = "\uE978";

    public const string _9mp = "\uE979";

    /// <summary>
    /// After _9mp (E979) the run continues upward from Account_tree (E97A). From here on it skips
    /// more often, for example E97E, E980 and E981 between All_inbox and Approval.
    /// </summary>
    public const string Account_tree = "\uE97A";

    public const string Add_chart = "\uE97B";

    public const string Add_ic_call = "\uE97C";

    public const string Add_moderator = "\uE97D";

    public const string All_inbox = "\uE97F";

    public const string Approval = "\uE982";

    public const string Assistant_direction = "\uE988";

    public const string Assistant_navigation = "\uE989";

    public const string Bookmarks = "\uE98B";

    public const string Bus_alert = "\uE98F";

    public const string Cases = "\uE992";

    public const string Circle_notifications = "\uE994";

    public const string Closed_caption_off = "\uE996";

    public const string Connected_tv = "\uE998";

    public const string Dangerous = "\uE99A";

    public const string Dashboard_customize = "\uE99B";

    public const string Desktop_access_disabled = "\uE99D";

    public const string Drive_file_move_outline = "\uE9A1";

    public const string Drive_file_rename_outline = "\uE9A2";

    public const string Drive_folder_upload = "\uE9A3";

    public const string Duo = "\uE9A5";

    public const string Explore_off = "\uE9A8";

    public const string File_download_done = "\uE9AA";

    public const string Rtt = "\uE9AD";

    public const string Grid_view = "\uE9B0";

    public const string Hail = "\uE9B1";

    public const string Home_filled = "\uE9B2";

    public const string Imagesearch_roller = "\uE9B4";

    public const string Label_off = "\uE9B6";

    public const string Library_add_check = "\uE9B7";

    public const string Logout = "\uE9BA";

    public const string Margin = "\uE9BB";

    public const string Mark_as_unread = "\uE9BC";

    public const string Menu_open = "\uE9BD";

    public const string Mp = "\uE9C3";

    public const string Offline_share = "\uE9C5";

    public const string Padding = "\uE9C8";

    public const string Panorama_photosphere = "\uE9C9";

    public const string Panorama_photosphere_select = "\uE9CA";

    public const string Person_add_disabled = "\uE9CB";

    public const string Phone_disabled = "\uE9CC";

    public const string Phone_enabled = "\uE9CD";

    public const string Pivot_table_chart = "\uE9CE";

    public const string Print_disabled = "\uE9CF";

    public const string Railway_alert = "\uE9D1";

    public const string Recommend = "\uE9D2";

    public const string Remove_done = "\uE9D3";

    public const string Remove_moderator = "\uE9D4";

    public const string Repeat_on = "\uE9D6";

    public const string Repeat_one_on = "\uE9D7";

    public const string Replay_circle_filled = "\uE9D8";

    public const string Reset_tv = "\uE9D9";

    public const string Sd = "\uE9DD";

    public const string Shield = "\uE9E0";

    public const string Shuffle_on = "\uE9E1";

    public const string Speed = "\uE9E4";

    public const string Stacked_bar_chart = "\uE9E6";

    public const string Stream = "\uE9E9";

    public const string Swipe = "\uE9EC";

    public const string Switch_account = "\uE9ED";

    public const string Tag = "\uE9EF";

    public const string Thumb_down_off_alt = "\uE9F2";

    public const string Thumb_up_off_alt = "\uE9F3";

    public const string Toggle_off = "\uE9F5";

    public const string Toggle_on = "\uE9F6";

    public const string Two_wheeler = "\uE9F9";

    public const string Upload_file = "\uE9FC";

    public const string View_in_ar = "\uE9FE";

    public const string Waterfall_chart = "\uEA00";

    public const string Wb_shade = "\uEA01";

    /// <summary>
    /// Wb_twighlight (EA02) and Wb_twilight, declared much later at E1C6, are two distinct
    /// constants with near-identical names and different values. Picking one by name gives a
    /// different code point from the other.
    /// </summary>
    public const string Wb_twighlight = "\uEA02";

    public const string Home_work = "\uEA09";

    public const string Schedule_send = "\uEA0A";

    public const string Bolt = "\uEA0B";

    public const string Send_and_archive = "\uEA0C";

    public const string Workspaces_filled = "\uEA0D";

    public const string File_present = "\uEA0E";

    public const string Workspaces_outline = "\uEA0F";

    public const string Fit_screen = "\uEA10";

    public const string Saved_search = "\uEA11";

    public const string Storefront = "\uEA12";

    public const string Amp_stories = "\uEA13";

    public const string Dynamic_feed = "\uEA14";

    public const string Euro = "\uEA15";

    public const string Height = "\uEA16";

    public const string Policy = "\uEA17";

    public const string Sync_alt = "\uEA18";

    public const string Menu_book = "\uEA19";

    public const string Emoji_flags = "\uEA1A";

    public const string Emoji_food_beverage = "\uEA1B";

    public const string Emoji_nature = "\uEA1C";

    public const string Emoji_people = "\uEA1D";

    public const string Emoji_symbols = "\uEA1E";

    public const string Emoji_transportation = "\uEA1F";

    public const string Post_add = "\uEA20";

    public const string People_alt = "\uEA21";

    public const string Emoji_emotions = "\uEA22";

    public const string Emoji_events = "\uEA23";

    public const string Emoji_objects = "\uEA24";

    public const string Sports_basketball = "\uEA26";

    public const string Sports_cricket = "\uEA27";

    public const string Sports_esports = "\uEA28";

    public const string Sports_football = "\uEA29";

    public const string Sports_golf = "\uEA2A";

    public const string Sports_hockey = "\uEA2B";

    public const string Sports_mma = "\uEA2C";

    public const string Sports_motorsports = "\uEA2D";

    public const string Sports_rugby = "\uEA2E";

    public const string Sports_soccer = "\uEA2F";

    public const string Sports = "\uEA30";

    public const string Sports_volleyball = "\uEA31";

    public const string Sports_tennis = "\uEA32";

    public const string Sports_handball = "\uEA33";

    public const string Sports_kabaddi = "\uEA34";

    public const string Eco = "\uEA35";

    public const string Museum = "\uEA36";

    public const string Flip_camera_android = "\uEA37";

    public const string Flip_camera_ios = "\uEA38";

    public const string Cancel_schedule_send = "\uEA39";

    /// <summary>
    /// Apartment (EA40) follows Cancel_schedule_send (EA39) in this run. The skipped code points
    /// EA3A to EA3F are used by members declared in the name-sorted block below: Biotech,
    /// Architecture, Construction, Engineering, History_edu and Military_tech.
    /// </summary>
    public const string Apartment = "\uEA40";

    public const string Bathtub = "\uEA41";

    public const string Deck = "\uEA42";

    public const string Fireplace = "\uEA43";

    public const string House = "\uEA44";

    public const string King_bed = "\uEA45";

    public const string Nights_stay = "\uEA46";

    public const string Outdoor_grill = "\uEA47";

    public const string Single_bed = "\uEA48";

    public const string Square_foot = "\uEA49";

    public const string Double_arrow = "\uEA50";

    public const string Sports_baseball = "\uEA51";

    public const string Attractions = "\uEA52";

    public const string Bakery_dining = "\uEA53";

    public const string Breakfast_dining = "\uEA54";

    public const string Car_rental = "\uEA55";

    public const string Car_repair = "\uEA56";

    public const string Dinner_dining = "\uEA57";

    public const string Dry_cleaning = "\uEA58";

    public const string Hardware = "\uEA59";

    /// <summary>
    /// Liquor (EA60) follows Hardware (EA59). EA5A to EA5F belong to members declared later, among
    /// them Plagiarism, Hourglass_top, Hourglass_bottom, More_time, Attach_email and Calculate.
    /// </summary>
    public const string Liquor = "\uEA60";

    public const string Lunch_dining = "\uEA61";

    public const string Nightlife = "\uEA62";

    public const string Park = "\uEA63";

    public const string Ramen_dining = "\uEA64";

    public const string Celebration = "\uEA65";

    public const string Theater_comedy = "\uEA66";

    public const string Badge = "\uEA67";

    public const string Festival = "\uEA68";

    public const string Icecream = "\uEA69";

    public const string Volunteer_activism = "\uEA70";

    public const string Contactless = "\uEA71";

    public const string Delivery_dining = "\uEA72";

    public const string Brunch_dining = "\uEA73";

    public const string Takeout_dining = "\uEA74";

    /// <summary>
    /// A final ascending run from EB3B to EB4F starts with Ac_unit and ends with Meeting_room. It
    /// is the last part of the class laid out in value order.
    /// </summary>
    public const string Ac_unit = "\uEB3B";

    public const string Airport_shuttle = "\uEB3C";

    public const string All_inclusive = "\uEB3D";

    public const string Beach_access = "\uEB3E";

    public const string Business_center = "\uEB3F";

    public const string Casino = "\uEB40";

    public const string Child_care = "\uEB41";

    public const string Child_friendly = "\uEB42";

    public const string Fitness_center = "\uEB43";

    public const string Free_breakfast = "\uEB44";

    public const string Golf_course = "\uEB45";

    public const string Hot_tub = "\uEB46";

    public const string Kitchen = "\uEB47";

    public const string Pool = "\uEB48";

    public const string Room_service = "\uEB49";

    public const string Smoke_free = "\uEB4A";

    public const string Smoking_rooms = "\uEB4B";

    public const string Spa = "\uEB4C";

    public const string No_meeting_room = "\uEB4E";

    public const string Meeting_room = "\uEB4F";

    /// <summary>
    /// Goat is the only value made of two UTF-16 code units, a high surrogate followed by a low
    /// surrogate, so its Length is 2. Combined, they form one supplementary code point: (0xDBFF -
    /// 0xD800) * 0x400 + (0xDFFD - 0xDC00) + 0x10000 = U+10FFFD. Code that treats a value as one
    /// char, such as Goat[0] or a char parameter, gets a lone surrogate. char.ConvertToUtf32(Goat,
    /// 0) returns the full code point.
    /// </summary>
    public const string Goat = "\uDBFF\uDFFD";

    /// <summary>
    /// From here to Wysiwyg the members are sorted by name, using ordinal character order where the
    /// underscore sorts before letters. That is why Add_to_drive precedes Addchart. The values no
    /// longer ascend: _5g is EF38 and Ad_units is EF39, but Add_business drops to E729. Finding a
    /// member by its value means searching the whole class.
    /// </summary>
    public const string _5g = "\uEF38";

    public const string Ad_units = "\uEF39";

    /// <summary>
    /// Add_business (E729) and Add_to_drive (E65C) show how far values in this name-sorted block
    /// can stray from their neighbours. The block spans code points from the E6xx range up to the
    /// F2xx range.
    /// </summary>
    public const string Add_business = "\uE729";

    public const string Add_location_alt = "\uEF3A";

    public const string Add_road = "\uEF3B";

    public const string Add_to_drive = "\uE65C";

    public const string Addchart = "\uEF3C";

    public const string Admin_panel_settings = "\uEF3D";

    public const string Agriculture = "\uEA79";

    public const string Alt_route = "\uF184";

    public const string Analytics = "\uEF3E";

    public const string Anchor = "\uF1CD";

    public const string Animation = "\uE71C";

    public const string Api = "\uF1B7";

    public const string App_blocking = "\uEF3F";

    public const string App_registration = "\uEF40";

    public const string App_settings_alt = "\uEF41";

    public const string Architecture = "\uEA3B";

    public const string Arrow_circle_down = "\uF181";

    public const string Arrow_circle_up = "\uF182";

    public const string Article = "\uEF42";

    public const string Attach_email = "\uEA5E";

    public const string Auto_awesome = "\uE65F";

    public const string Auto_awesome_mosaic = "\uE660";

    public const string Auto_awesome_motion = "\uE661";

    public const string Auto_delete = "\uEA4C";

    public const string Auto_fix_high = "\uE663";

    public const string Auto_fix_normal = "\uE664";

    public const string Auto_fix_off = "\uE665";

    public const string Auto_stories = "\uE666";

    public const string Baby_changing_station = "\uF19B";

    public const string Backpack = "\uF19C";

    public const string Backup_table = "\uEF43";

    public const string Batch_prediction = "\uF0F5";

    public const string Bedtime = "\uEF44";

    public const string Bento = "\uF1F4";

    public const string Bike_scooter = "\uEF45";

    public const string Biotech = "\uEA3A";

    public const string Block_flipped = "\uEF46";

    public const string Browser_not_supported = "\uEF47";

    public const string Build_circle = "\uEF48";

    public const string Calculate = "\uEA5F";

    public const string Campaign = "\uEF49";

    public const string Carpenter = "\uF1F8";

    public const string Cast_for_education = "\uEFEC";

    public const string Charging_station = "\uF19D";

    public const string Checkroom = "\uF19E";

    public const string Circle = "\uEF4A";

    public const string Cleaning_services = "\uF0FF";

    public const string Close_fullscreen = "\uF1CF";

    public const string Closed_caption_disabled = "\uF1DC";

    public const string Comment_bank = "\uEA4E";

    public const string Construction = "\uEA3C";

    public const string Corporate_fare = "\uF1D0";

    public const string Countertops = "\uF1F7";

    public const string Design_services = "\uF10A";

    public const string Directions_off = "\uF10F";

    public const string Dirty_lens = "\uEF4B";

    public const string Do_not_step = "\uF19F";

    public const string Do_not_touch = "\uF1B0";

    public const string Domain_verification = "\uEF4C";

    public const string Drive_file_move = "\uE675";

    public const string Dry = "\uF1B3";

    public const string Dynamic_form = "\uF1BF";

    public const string East = "\uF1DF";

    public const string Edit_road = "\uEF4D";

    public const string Electric_bike = "\uEB1B";

    public const string Electric_car = "\uEB1C";

    public const string Electric_moped = "\uEB1D";

    public const string Electric_rickshaw = "\uEB1E";

    public const string Electric_scooter = "\uEB1F";

    public const string Electrical_services = "\uF102";

    public const string Elevator = "\uF1A0";

    public const string Engineering = "\uEA3D";

    public const string Escalator = "\uF1A1";

    public const string Escalator_warning = "\uF1AC";

    public const string Face_retouching_natural = "\uEF4E";

    public const string Fact_check = "\uF0C5";

    public const string Family_restroom = "\uF1A2";

    public const string Fence = "\uF1F6";

    public const string Filter_alt = "\uEF4F";

    public const string Fire_extinguisher = "\uF1D8";

    public const string Fire_hydrant = "\uF1A3";

    public const string Flaky = "\uEF50";

    public const string Food_bank = "\uF1F2";

    public const string Forward_to_inbox = "\uF187";

    public const string Foundation = "\uF200";

    public const string Grading = "\uEA4F";

    public const string Grass = "\uF205";

    public const string Handyman = "\uF10B";

    public const string Hdr_enhanced_select = "\uEF51";

    public const string Hearing_disabled = "\uF104";

    public const string Help_center = "\uF1C0";

    public const string Highlight_alt = "\uEF52";

    public const string History_edu = "\uEA3E";

    public const string History_toggle_off = "\uF17D";

    public const string Home_repair_service = "\uF100";

    public const string Horizontal_rule = "\uF108";

    public const string Hourglass_bottom = "\uEA5C";

    public const string Hourglass_disabled = "\uEF53";

    public const string Hourglass_top = "\uEA5B";

    public const string House_siding = "\uF202";

    public const string Hvac = "\uF10E";

    public const string Image_not_supported = "\uF116";

    public const string Insights = "\uF092";

    public const string Integration_instructions = "\uEF54";

    public const string Ios_share = "\uE6B8";

    public const string Legend_toggle = "\uF11B";

    public const string Local_fire_department = "\uEF55";

    public const string Local_police = "\uEF56";

    public const string Location_pin = "\uF1DB";

    public const string Lock_clock = "\uEF57";

    public const string Login = "\uEA77";

    public const string Maps_ugc = "\uEF58";

    public const string Mark_chat_read = "\uF18B";

    public const string Mark_chat_unread = "\uF189";

    public const string Mark_email_read = "\uF18C";

    public const string Mark_email_unread = "\uF18A";

    public const string Mediation = "\uEFA7";

    public const string Medical_services = "\uF109";

    public const string Mic_external_off = "\uEF59";

    public const string Mic_external_on = "\uEF5A";

    public const string Microwave = "\uF204";

    public const string Military_tech = "\uEA3F";

    public const string Miscellaneous_services = "\uF10C";

    public const string Model_training = "\uF0CF";

    public const string Monitor = "\uEF5B";

    public const string Moped = "\uEB28";

    public const string More_time = "\uEA5D";

    public const string Motion_photos_off = "\uE9C0";

    public const string Motion_photos_on = "\uE9C1";

    public const string Motion_photos_paused = "\uE9C2";

    public const string Multiple_stop = "\uF1B9";

    public const string Nat = "\uEF5C";

    public const string Near_me_disabled = "\uF1EF";

    public const string Next_plan = "\uEF5D";

    public const string Night_shelter = "\uF1F1";

    public const string Nightlight_round = "\uEF5E";

    public const string No_cell = "\uF1A4";

    public const string No_drinks = "\uF1A5";

    public const string No_flash = "\uF1A6";

    public const string No_food = "\uF1A7";

    public const string No_meals = "\uF1D6";

    public const string No_photography = "\uF1A8";

    public const string No_stroller = "\uF1AF";

    public const string No_transfer = "\uF1D5";

    public const string North = "\uF1E0";

    public const string North_east = "\uF1E1";

    public const string North_west = "\uF1E2";

    public const string Not_accessible = "\uF0FE";

    public const string Not_started = "\uF0D1";

    public const string Online_prediction = "\uF0EB";

    public const string Open_in_full = "\uF1CE";

    public const string Outbox = "\uEF5F";

    public const string Outgoing_mail = "\uF0D2";

    public const string Outlet = "\uF1D4";

    public const string Panorama_horizontal_select = "\uEF60";

    public const string Panorama_vertical_select = "\uEF61";

    public const string Panorama_wide_angle_select = "\uEF62";

    public const string Payments = "\uEF63";

    public const string Pedal_bike = "\uEB29";

    public const string Pending = "\uEF64";

    public const string Pending_actions = "\uF1BB";

    /// <summary>
    /// Person_add (E7FE), Person_add_alt (EA4D) and Person_add_alt_1 (EF65) are three separate
    /// constants. The _alt and _1 suffixes are part of each name and have no numeric link between
    /// the values.
    /// </summary>
    public const string Person_add_alt = "\uEA4D";

    public const string Person_add_alt_1 = "\uEF65";

    public const string Person_remove = "\uEF66";

    public const string Person_remove_alt_1 = "\uEF67";

    public const string Person_search = "\uF106";

    public const string Pest_control = "\uF0FA";

    public const string Pest_control_rodent = "\uF0FD";

    public const string Photo_camera_back = "\uEF68";

    public const string Photo_camera_front = "\uEF69";

    public const string Plagiarism = "\uEA5A";

    public const string Play_disabled = "\uEF6A";

    public const string Plumbing = "\uF107";

    public const string Point_of_sale = "\uF17E";

    public const string Preview = "\uF1C5";

    public const string Privacy_tip = "\uF0DC";

    public const string Psychology = "\uEA4A";

    public const string Public_off = "\uF1CA";

    public const string Push_pin = "\uF10D";

    public const string Qr_code = "\uEF6B";

    public const string Qr_code_scanner = "\uF206";

    public const string Quickreply = "\uEF6C";

    public const string Read_more = "\uEF6D";

    public const string Receipt_long = "\uEF6E";

    public const string Request_quote = "\uF1B6";

    public const string Rice_bowl = "\uF1F5";

    public const string Roofing = "\uF201";

    public const string Room_preferences = "\uF1B8";

    public const string Rule = "\uF1C2";

    public const string Rule_folder = "\uF1C9";

    public const string Run_circle = "\uEF6F";

    public const string Science = "\uEA4B";

    public const string Screen_search_desktop = "\uEF70";

    public const string Search_off = "\uEA76";

    public const string Self_improvement = "\uEA78";

    public const string Sensor_door = "\uF1B5";

    public const string Sensor_window = "\uF1B4";

    public const string Set_meal = "\uF1EA";

    public const string Shopping_bag = "\uF1CC";

    public const string Signal_cellular_0_bar = "\uF0A8";

    public const string Signal_wifi_0_bar = "\uF0B0";

    public const string Smart_button = "\uF1C1";

    public const string Snippet_folder = "\uF1C7";

    public const string Soap = "\uF1B2";

    public const string Source = "\uF1C4";

    public const string South = "\uF1E3";

    public const string South_east = "\uF1E4";

    public const string South_west = "\uF1E5";

    public const string Sports_bar = "\uF1F3";

    public const string Stairs = "\uF1A9";

    public const string Star_rate = "\uF0EC";

    public const string Sticky_note_2 = "\uF1FC";

    public const string Stop_circle = "\uEF71";

    public const string Stroller = "\uF1AE";

    public const string Subscript = "\uF111";

    public const string Subtitles_off = "\uEF72";

    public const string Superscript = "\uF112";

    public const string Support = "\uEF73";

    public const string Support_agent = "\uF0E2";

    public const string Switch_left = "\uF1D1";

    public const string Switch_right = "\uF1D2";

    public const string Table_rows = "\uF101";

    public const string Table_view = "\uF1BE";

    public const string Tapas = "\uF1E9";

    public const string Taxi_alert = "\uEF74";

    public const string Text_snippet = "\uF1C6";

    public const string Topic = "\uF1C8";

    public const string Tour = "\uEF75";

    public const string Tty = "\uF1AA";

    public const string Umbrella = "\uF1AD";

    public const string Upgrade = "\uF0FB";

    public const string Verified = "\uEF76";

    public const string Video_settings = "\uEA75";

    public const string View_sidebar = "\uF114";

    public const string Wash = "\uF1B1";

    public const string Water_damage = "\uF203";

    public const string West = "\uF1E6";

    public const string Wheelchair_pickup = "\uF1AB";

    public const string Wifi_calling = "\uEF77";

    public const string Wifi_protected_setup = "\uF0FC";

    public const string Wine_bar = "\uF1E8";

    public const string Wrong_location = "\uEF78";

    public const string Wysiwyg = "\uF1C3";

    /// <summary>
    /// Leaderboard stands alone between two name-sorted blocks. Its value F20C lies above most of
    /// the values in the block before it.
    /// </summary>
    public const string Leaderboard = "\uF20C";

    /// <summary>
    /// A short name-sorted block from _6_ft_apart to Sick starts here. Its values lie between F217
    /// and F223, except Send_to_mobile at F05C, and they are not in name order: Book_online is F217
    /// while _6_ft_apart is F21E.
    /// </summary>
    public const string _6_ft_apart = "\uF21E";

    public const string Book_online = "\uF217";

    public const string Clean_hands = "\uF21F";

    public const string Connect_without_contact = "\uF223";

    public const string Coronavirus = "\uF221";

    public const string Elderly = "\uF21A";

    public const string Follow_the_signs = "\uF222";

    public const string Leave_bags_at_home = "\uF21B";

    public const string Masks = "\uF218";

    public const string Reduce_capacity = "\uF21C";

    public const string Sanitizer = "\uF21D";

    public const string Send_to_mobile = "\uF05C";

    public const string Sick = "\uF220";

    /// <summary>
    /// Another name-sorted block runs from Add_task to Unpublished, with values between F227 and
    /// F23B.
    /// </summary>
    public const string Add_task = "\uF23A";

    public const string Contact_page = "\uF22E";

    public const string Disabled_by_default = "\uF230";

    public const string Facebook = "\uF234";

    public const string Groups = "\uF233";

    public const string Luggage = "\uF235";

    public const string Motion_photos_pause = "\uF227";

    public const string No_backpack = "\uF237";

    public const string No_luggage = "\uF23B";

    /// <summary>
    /// No_meals_ouline (F229) and No_meals (F1D6) are distinct constants with different values, and
    /// each name is used exactly as declared.
    /// </summary>
    public const string No_meals_ouline = "\uF229";

    /// <summary>
    /// Outbond (F228) and Outbound (E1CA, declared further down) are separate constants with
    /// near-identical names and different values.
    /// </summary>
    public const string Outbond = "\uF228";

    public const string Published_with_changes = "\uF232";

    public const string Request_page = "\uF22C";

    public const string Stacked_line_chart = "\uF22B";

    public const string Unpublished = "\uF236";

    /// <summary>
    /// The Align_ and distribute members take code points E00C to E015, inside the stretch E005 to
    /// E018 that the opening run skipped. They are declared here, far from Error and Album, so the
    /// early part of the class is not a complete list of the low values.
    /// </summary>
    public const string Align_horizontal_center = "\uE00F";

    public const string Align_horizontal_left = "\uE00D";

    public const string Align_horizontal_right = "\uE010";

    public const string Align_vertical_bottom = "\uE015";

    public const string Align_vertical_center = "\uE011";

    public const string Align_vertical_top = "\uE00C";

    public const string Horizontal_distribute = "\uE014";

    /// <summary>
    /// Qr_code_2 takes E00A, while Qr_code was declared above at EF6B. The suffix _2 does not mean
    /// the value comes after the one without it.
    /// </summary>
    public const string Qr_code_2 = "\uE00A";

    /// <summary>
    /// Update_disabled (E075) and Vertical_distribute (E076) directly follow Control_camera (E074)
    /// in value, even though they are declared thousands of lines later.
    /// </summary>
    public const string Update_disabled = "\uE075";

    public const string Vertical_distribute = "\uE076";

    /// <summary>
    /// A long name-sorted block runs from here to Yard. Most of its values sit in EFCD to F0AC, but
    /// some drop far lower, for example Add_reaction at E1D3 and Arrow_back_ios_new at E2EA. A
    /// value's range does not tell which block declares it.
    /// </summary>
    public const string _1x_mobiledata = "\uEFCD";

    public const string _30fps = "\uEFCE";

    public const string _30fps_select = "\uEFCF";

    public const string _3g_mobiledata = "\uEFD0";

    public const string _3p = "\uEFD1";

    public const string _4g_mobiledata = "\uEFD2";

    public const string _4g_plus_mobiledata = "\uEFD3";

    public const string _60fps = "\uEFD4";

    public const string _60fps_select = "\uEFD5";

    /// <summary>
    /// Access_time_filled (EFD6) is unrelated in value to Access_time (E192). Both remain valid,
    /// distinct members.
    /// </summary>
    public const string Access_time_filled = "\uEFD6";

    public const string Add_reaction = "\uE1D3";

    public const string Air = "\uEFD8";

    public const string Airplane_ticket = "\uEFD9";

    public const string Aod = "\uEFDA";

    public const string Arrow_back_ios_new = "\uE2EA";

    public const string Attribution = "\uEFDB";

    public const string Autofps_select = "\uEFDC";

    public const string Bathroom = "\uEFDD";

    public const string Battery_saver = "\uEFDE";

    public const string Bed = "\uEFDF";

    public const string Bedroom_baby = "\uEFE0";

    public const string Bedroom_child = "\uEFE1";

    public const string Bedroom_parent = "\uEFE2";

    public const string Blender = "\uEFE3";

    public const string Bloodtype = "\uEFE4";

    public const string Bluetooth_drive = "\uEFE5";

    public const string Cable = "\uEFE6";

    public const string Calendar_view_month = "\uEFE7";

    public const string Calendar_view_week = "\uEFE8";

    public const string Camera_indoor = "\uEFE9";

    public const string Camera_outdoor = "\uEFEA";

    public const string Cameraswitch = "\uEFEB";

    public const string Chair = "\uEFED";

    public const string Chair_alt = "\uEFEE";

    public const string Change_circle = "\uE2E7";

    public const string Coffee = "\uEFEF";

    public const string Coffee_maker = "\uEFF0";

    public const string Copy_all = "\uE2EC";

    public const string Credit_score = "\uEFF1";

    public const string Data_saver_off = "\uEFF2";

    public const string Data_saver_on = "\uEFF3";

    public const string Dining = "\uEFF4";

    public const string Directions_boat_filled = "\uEFF5";

    public const string Directions_bus_filled = "\uEFF6";

    public const string Directions_car_filled = "\uEFF7";

    public const string Directions_railway_filled = "\uEFF8";

    public const string Directions_subway_filled = "\uEFF9";

    public const string Directions_transit_filled = "\uEFFA";

    /// <summary>
    /// The Do_disturb members (F08C to F08F) are separate from the Do_not_disturb members (E611,
    /// E612, E643, E644, and Do_not_disturb_on_total_silence at EFFB). Names that look alike across
    /// these families select different code points.
    /// </summary>
    public const string Do_disturb = "\uF08C";

    public const string Do_disturb_alt = "\uF08D";

    public const string Do_disturb_off = "\uF08E";

    public const string Do_disturb_on = "\uF08F";

    public const string Do_not_disturb_on_total_silence = "\uEFFB";

    public const string Door_back = "\uEFFC";

    public const string Door_front = "\uEFFD";

    public const string Door_sliding = "\uEFFE";

    public const string Doorbell = "\uEFFF";

    /// <summary>
    /// Download (F090) and File_download (E2C4) are separate constants, as are Upload (F09B) and
    /// File_upload (E2C6). Choosing between them changes the emitted code point.
    /// </summary>
    public const string Download = "\uF090";

    public const string Download_done = "\uF091";

    public const string Download_for_offline = "\uF000";

    public const string Downloading = "\uF001";

    public const string E_mobiledata = "\uF002";

    public const string Earbuds = "\uF003";

    public const string Earbuds_battery = "\uF004";

    public const string Edgesensor_high = "\uF005";

    public const string Edgesensor_low = "\uF006";

    public const string Edit_location_alt = "\uE1C5";

    public const string Face_retouching_off = "\uF007";

    public const string Feed = "\uF009";

    public const string Flashlight_off = "\uF00A";

    public const string Flashlight_on = "\uF00B";

    public const string Flatware = "\uF00C";

    /// <summary>
    /// Flourescent (F00D) and Fluorescent (EC31, declared near the end) are two constants with
    /// near-identical names and different values.
    /// </summary>
    public const string Flourescent = "\uF00D";

    public const string Fmd_bad = "\uF00E";

    public const string Fmd_good = "\uF00F";

    public const string G_mobiledata = "\uF010";

    public const string Garage = "\uF011";

    public const string Gpp_bad = "\uF012";

    public const string Gpp_good = "\uF013";

    public const string Gpp_maybe = "\uF014";

    public const string Grid_3x3 = "\uF015";

    public const string Grid_4x4 = "\uF016";

    public const string Grid_goldenratio = "\uF017";

    public const string H_mobiledata = "\uF018";

    public const string H_plus_mobiledata = "\uF019";

    public const string Hdr_auto = "\uF01A";

    public const string Hdr_auto_select = "\uF01B";

    public const string Hdr_off_select = "\uF01C";

    public const string Hdr_on_select = "\uF01D";

    public const string Hdr_plus = "\uF01E";

    public const string Headphones = "\uF01F";

    public const string Headphones_battery = "\uF020";

    public const string Health_and_safety = "\uE1D5";

    public const string Hevc = "\uF021";

    public const string Hide_image = "\uF022";

    public const string Hide_source = "\uF023";

    public const string Home_max = "\uF024";

    public const string Home_mini = "\uF025";

    /// <summary>
    /// Inventory_2 (E1A1) is declared in this name-sorted block, while Inventory (E179) sits in the
    /// early value-sorted run.
    /// </summary>
    public const string Inventory_2 = "\uE1A1";

    public const string Keyboard_alt = "\uF028";

    public const string Lens_blur = "\uF029";

    public const string Light = "\uF02A";

    public const string Living = "\uF02B";

    public const string Lte_mobiledata = "\uF02C";

    public const string Lte_plus_mobiledata = "\uF02D";

    public const string Manage_accounts = "\uF02E";

    public const string Manage_search = "\uF02F";

    public const string Maps_home_work = "\uF030";

    public const string Media_bluetooth_off = "\uF031";

    public const string Media_bluetooth_on = "\uF032";

    public const string Medication = "\uF033";

    public const string Mobiledata_off = "\uF034";

    /// <summary>
    /// Mode (F097) is separate from Mode_edit (E254) and Mode_edit_outline (F035). Shared prefixes
    /// do not group values.
    /// </summary>
    public const string Mode = "\uF097";

    public const string Mode_edit_outline = "\uF035";

    public const string Mode_night = "\uF036";

    public const string Mode_standby = "\uF037";

    public const string Money_off_csred = "\uF038";

    public const string Monitor_weight = "\uF039";

    public const string Motion_photos_auto = "\uF03A";

    public const string Nearby_error = "\uF03B";

    public const string Nearby_off = "\uF03C";

    public const string Nightlight = "\uF03D";

    public const string No_accounts = "\uF03E";

    public const string No_encryption_gmailerrorred = "\uF03F";

    public const string Note_alt = "\uF040";

    public const string Outbound = "\uE1CA";

    public const string Paid = "\uF041";

    public const string Password = "\uF042";

    public const string Pattern = "\uF043";

    /// <summary>
    /// Pause_circle (E1A2) is separate from Pause_circle_filled (E035) and Pause_circle_outline
    /// (E036). Play_circle, a few lines below, relates to its own _filled and _outline members in
    /// the same way.
    /// </summary>
    public const string Pause_circle = "\uE1A2";

    public const string Pie_chart_outline = "\uF044";

    public const string Pin = "\uF045";

    public const string Play_circle = "\uE1C4";

    public const string Play_lesson = "\uF047";

    public const string Podcasts = "\uF048";

    public const string Precision_manufacturing = "\uF049";

    public const string Price_change = "\uF04A";

    public const string Price_check = "\uF04B";

    public const string Production_quantity_limits = "\uE1D1";

    public const string Quiz = "\uF04C";

    public const string R_mobiledata = "\uF04D";

    public const string Radar = "\uF04E";

    public const string Raw_off = "\uF04F";

    public const string Raw_on = "\uF050";

    public const string Remember_me = "\uF051";

    public const string Report_gmailerrorred = "\uF052";

    public const string Restart_alt = "\uF053";

    public const string Reviews = "\uF054";

    public const string Rsvp = "\uF055";

    public const string Safety_divider = "\uE1CC";

    public const string Savings = "\uE2EB";

    public const string Screenshot = "\uF056";

    public const string Sd_card_alert = "\uF057";

    public const string Security_update = "\uF058";

    public const string Security_update_good = "\uF059";

    public const string Security_update_warning = "\uF05A";

    public const string Sell = "\uF05B";

    public const string Settings_accessibility = "\uF05D";

    public const string Settings_suggest = "\uF05E";

    public const string Share_location = "\uF05F";

    public const string Shop_2 = "\uE19E";

    public const string Shortcut = "\uF060";

    public const string Shower = "\uF061";

    public const string Signal_cellular_connected_no_internet_0_bar = "\uF0AC";

    public const string Signal_cellular_nodata = "\uF062";

    public const string Signal_wifi_bad = "\uF063";

    public const string Signal_wifi_connected_no_internet_4 = "\uF064";

    public const string Signal_wifi_statusbar_4_bar = "\uF065";

    public const string Signal_wifi_statusbar_connected_no_internet_4 = "\uF066";

    public const string Signal_wifi_statusbar_null = "\uF067";

    public const string Sim_card_download = "\uF068";

    public const string Sip = "\uF069";

    public const string Smart_display = "\uF06A";

    public const string Smart_screen = "\uF06B";

    public const string Smart_toy = "\uF06C";

    public const string Social_distance = "\uE1CB";

    public const string Splitscreen = "\uF06D";

    public const string Sports_score = "\uF06E";

    /// <summary>
    /// Star_border_purple500 (F099) and Star_purple500 (F09A) add to the star members spread across
    /// the class: Star (E838), Star_half (E839), Star_border (E83A), Star_outline (F06F) and
    /// Star_rate (F0EC).
    /// </summary>
    public const string Star_border_purple500 = "\uF099";

    public const string Star_purple500 = "\uF09A";

    public const string Storm = "\uF070";

    public const string Summarize = "\uF071";

    public const string System_security_update = "\uF072";

    public const string System_security_update_good = "\uF073";

    public const string System_security_update_warning = "\uF074";

    public const string Task = "\uF075";

    public const string Task_alt = "\uE2E6";

    public const string Thermostat = "\uF076";

    public const string Thermostat_auto = "\uF077";

    public const string Timer_10_select = "\uF07A";

    public const string Timer_3_select = "\uF07B";

    public const string Travel_explore = "\uE2DB";

    public const string Try = "\uF07C";

    public const string Tungsten = "\uF07D";

    public const string Upcoming = "\uF07E";

    public const string Upload = "\uF09B";

    public const string Video_camera_back = "\uF07F";

    public const string Video_camera_front = "\uF080";

    public const string Video_stable = "\uF081";

    public const string Vrpano = "\uF082";

    public const string Warning_amber = "\uF083";

    public const string Water = "\uF084";

    /// <summary>
    /// Wb_twilight (E1C6) is the counterpart of Wb_twighlight (EA02) declared earlier. Both names
    /// compile and hold different values.
    /// </summary>
    public const string Wb_twilight = "\uE1C6";

    public const string Wifi_calling_3 = "\uF085";

    public const string Wifi_tethering_error_rounded = "\uF086";

    public const string Wifi_tethering_off = "\uF087";

    public const string Window = "\uF088";

    /// <summary>
    /// Workspaces (E1A0) is separate from Workspaces_filled (EA0D) and Workspaces_outline (EA0F).
    /// Each of the three names gives its own code point.
    /// </summary>
    public const string Workspaces = "\uE1A0";

    public const string Yard = "\uF089";

    /// <summary>
    /// Notification_add (E399) and Flutter_dash (E00B) each stand alone outside any sorted block.
    /// Flutter_dash is another low value that sits inside the stretch the opening run skipped.
    /// </summary>
    public const string Notification_add = "\uE399";

    public const string Flutter_dash = "\uE00B";

    /// <summary>
    /// A name-sorted block from Auto_graph to Web_asset_off starts here. Its values lie between
    /// E4F3 and E525, but in name order they jump around: Auto_graph is E4FB and Catching_pokemon
    /// is E508.
    /// </summary>
    public const string Auto_graph = "\uE4FB";

    public const string Catching_pokemon = "\uE508";

    public const string Code_off = "\uE4F3";

    public const string Content_paste_off = "\uE4F8";

    public const string Credit_card_off = "\uE4F4";

    public const string Dark_mode = "\uE51C";

    public const string Developer_board_off = "\uE4FF";

    public const string Downhill_skiing = "\uE509";

    public const string Edit_notifications = "\uE525";

    public const string Extension_off = "\uE4F5";

    public const string File_download_off = "\uE4FE";

    public const string Font_download_off = "\uE4F9";

    public const string Hiking = "\uE50A";

    public const string Ice_skating = "\uE50B";

    public const string Kayaking = "\uE50C";

    public const string Kitesurfing = "\uE50D";

    public const string Light_mode = "\uE518";

    public const string Moving = "\uE501";

    public const string Nordic_walking = "\uE50E";

    public const string Open_in_new_off = "\uE4F6";

    public const string Paragliding = "\uE50F";

    public const string Person_off = "\uE510";

    public const string Piano = "\uE521";

    public const string Piano_off = "\uE520";

    public const string Query_stats = "\uE4FC";

    public const string Running_with_errors = "\uE51D";

    public const string Sailing = "\uE502";

    public const string Schema = "\uE4FD";

    public const string Sensors = "\uE51E";

    public const string Sensors_off = "\uE51F";

    public const string Share_arrival_time = "\uE524";

    public const string Skateboarding = "\uE511";

    public const string Sledding = "\uE512";

    public const string Snowboarding = "\uE513";

    public const string Snowmobile = "\uE503";

    public const string Snowshoeing = "\uE514";

    public const string Surfing = "\uE515";

    public const string Usb_off = "\uE4FA";

    public const string Videogame_asset_off = "\uE500";

    public const string Web_asset_off = "\uE4F7";

    /// <summary>
    /// Star_border (E83A) continues the star values next to Star_half (E839). Star_outline, on the
    /// next line, jumps to F06F, so the two lines are not a value pair.
    /// </summary>
    public const string Star_border = "\uE83A";

    public const string Star_outline = "\uF06F";

    /// <summary>
    /// A name-sorted block from Balcony to Web_stories starts here, with values between E583 and
    /// E59A. It includes Bookmark_add, Bookmark_added and Bookmark_remove at E598 to E59A.
    /// </summary>
    public const string Balcony = "\uE58F";

    public const string Bookmark_add = "\uE598";

    public const string Bookmark_added = "\uE599";

    public const string Bookmark_remove = "\uE59A";

    public const string Bungalow = "\uE591";

    public const string Cabin = "\uE589";

    public const string Chalet = "\uE585";

    public const string Cottage = "\uE587";

    public const string Crib = "\uE588";

    public const string Female = "\uE590";

    public const string Gite = "\uE58B";

    public const string Holiday_village = "\uE58A";

    public const string Houseboat = "\uE584";

    public const string Iron = "\uE583";

    public const string Male = "\uE58E";

    public const string Other_houses = "\uE58C";

    public const string Transgender = "\uE58D";

    public const string Villa = "\uE586";

    public const string Web_stories = "\uE595";

    /// <summary>
    /// From here on the class is a series of short name-sorted groups, each with values clustered
    /// near each other: E5FA to E6DA here, E742 to E749 and E760 to E770 just below. Any single
    /// group may include an outlier, such as Emergency at E1EB among the E74x values.
    /// </summary>
    public const string Document_scanner = "\uE5FA";

    public const string New_label = "\uE609";

    public const string Checklist = "\uE6B1";

    public const string Checklist_rtl = "\uE6B3";

    public const string Personal_injury = "\uE6DA";

    public const string Real_estate_agent = "\uE73A";

    public const string Space_dashboard = "\uE66B";

    public const string Draw = "\uE746";

    public const string Edit_calendar = "\uE742";

    public const string Edit_note = "\uE745";

    public const string Emergency = "\uE1EB";

    public const string Free_cancellation = "\uE748";

    public const string Generating_tokens = "\uE749";

    public const string Group_off = "\uE747";

    public const string Hotel_class = "\uE743";

    public const string Private_connectivity = "\uE744";

    public const string Ads_click = "\uE762";

    public const string Back_hand = "\uE764";

    public const string Compost = "\uE761";

    public const string Front_hand = "\uE769";

    public const string Pin_end = "\uE767";

    public const string Pin_invoke = "\uE763";

    public const string Recycling = "\uE760";

    public const string Waving_hand = "\uE766";

    public const string Area_chart = "\uE770";

    public const string Data_exploration = "\uE76F";

    public const string Disabled_visible = "\uE76E";

    public const string Drive_file_move_rtl = "\uE76D";

    public const string Cruelty_free = "\uE799";

    public const string Incomplete_circle = "\uE79B";

    public const string Tips_and_updates = "\uE79A";

    public const string Volume_down_alt = "\uE79C";

    public const string Water_drop = "\uE798";

    public const string Comments_disabled = "\uE7A2";

    public const string Gif_box = "\uE7A3";

    public const string Co2 = "\uE7B0";

    public const string Group_remove = "\uE7AD";

    public const string Workspace_premium = "\uE7AF";

    public const string Airline_stops = "\uE7D0";

    public const string Airlines = "\uE7CA";

    public const string Apps_outage = "\uE7CC";

    public const string Browser_updated = "\uE7CF";

    public const string Connecting_airports = "\uE7C9";

    public const string Expand_circle_down = "\uE7CD";

    public const string Flight_class = "\uE7CB";

    public const string Interests = "\uE7C8";

    public const string Mode_of_travel = "\uE7CE";

    public const string Soup_kitchen = "\uE7D3";

    public const string Switch_access_shortcut = "\uE7E1";

    public const string Switch_access_shortcut_add = "\uE7E2";

    public const string Cloudy_snowing = "\uE810";

    public const string Foggy = "\uE818";

    public const string Playlist_add_check_circle = "\uE7E6";

    public const string Playlist_add_circle = "\uE7E5";

    public const string Snowing = "\uE80F";

    public const string South_america = "\uE7E4";

    public const string Sunny = "\uE81A";

    public const string Sunny_snowing = "\uE819";

    /// <summary>
    /// Vaccines (E138) and Interpreter_mode (E83B) follow the weather-named group (E7E4 to E81A)
    /// without belonging to its range. Vaccines is below every value in that group.
    /// </summary>
    public const string Vaccines = "\uE138";

    public const string Interpreter_mode = "\uE83B";

    /// <summary>
    /// The group beginning here is sorted by name, and its values range from E82B to EAA3. Several
    /// members take code points above the EA74 that ends the long early run.
    /// </summary>
    public const string Adobe = "\uEA96";

    public const string Apple = "\uEA80";

    public const string Content_paste_go = "\uEA8E";

    public const string Content_paste_search = "\uEA9B";

    public const string Discord = "\uEA6C";

    public const string Fitbit = "\uE82B";

    public const string Forest = "\uEA99";

    public const string Hub = "\uE9F4";

    public const string Kebab_dining = "\uE842";

    public const string Line_axis = "\uEA9A";

    public const string Medication_liquid = "\uEA87";

    public const string Monitor_heart = "\uEAA2";

    public const string Paypal = "\uEA8D";

    public const string Pix = "\uEAA3";

    public const string Quora = "\uEA98";

    public const string Reddit = "\uEAA0";

    public const string Shopify = "\uEA9D";

    public const string Snapchat = "\uEA6E";

    public const string Spoke = "\uE9A7";

    public const string Telegram = "\uEA6B";

    public const string Tiktok = "\uEA7E";

    public const string Token = "\uEA25";

    public const string Wechat = "\uEA81";

    public const string Woo_commerce = "\uEA6D";

    public const string Wordpress = "\uEA9F";

    /// <summary>
    /// A group of building and arrow members from Arrow_circle_left to Temple_hindu starts here,
    /// with values EAA6 to EAB3 in no numeric order. Arrow_circle_left and Arrow_circle_right are
    /// separate from Arrow_circle_down and Arrow_circle_up (F181 and F182).
    /// </summary>
    public const string Arrow_circle_left = "\uEAA7";

    public const string Arrow_circle_right = "\uEAAA";

    public const string Castle = "\uEAB1";

    public const string Church = "\uEAAE";

    public const string Cookie = "\uEAAC";

    public const string Fort = "\uEAAD";

    public const string Hive = "\uEAA6";

    public const string Mosque = "\uEAB2";

    public const string Punch_clock = "\uEAA8";

    public const string Rotate_90_degrees_cw = "\uEAAB";

    public const string Shield_moon = "\uEAA9";

    public const string Synagogue = "\uEAB0";

    public const string Temple_buddhist = "\uEAB3";

    public const string Temple_hindu = "\uEAAF";

    public const string Candlestick_chart = "\uEAD4";

    public const string Data_array = "\uEAD1";

    public const string Data_object = "\uEAD3";

    public const string Diamond = "\uEAD5";

    public const string Egg = "\uEACC";

    public const string Egg_alt = "\uEAC8";

    public const string Heart_broken = "\uEAC2";

    public const string Insert_page_break = "\uEACA";

    /// <summary>
    /// Key (E73C) sits among values in the EAxx range. Key_off (EB84), Vpn_key (E0DA) and
    /// Vpn_key_off (EB7A) are each declared elsewhere.
    /// </summary>
    public const string Key = "\uE73C";

    public const string Keyboard_double_arrow_down = "\uEAD0";

    public const string Keyboard_double_arrow_left = "\uEAC3";

    public const string Keyboard_double_arrow_right = "\uEAC9";

    public const string Keyboard_double_arrow_up = "\uEACF";

    /// <summary>
    /// Man (E4EB) and Woman (E13E) are declared here, while Man_2 to Man_4 and Woman_2 take F8E1 to
    /// F8E3 and F8E7 near the end of the class.
    /// </summary>
    public const string Man = "\uE4EB";

    public const string Numbers = "\uEAC7";

    public const string Phishing = "\uEAD7";

    public const string Route = "\uEACD";

    public const string Table_bar = "\uEAD2";

    public const string Table_restaurant = "\uEAC6";

    public const string Woman = "\uE13E";

    public const string Adf_scanner = "\uEADA";

    public const string Fax = "\uEAD8";

    public const string Logo_dev = "\uEAD6";

    public const string Send_time_extension = "\uEADB";

    public const string Wifi_tethering_error = "\uEAD9";

    public const string App_shortcut = "\uEAE4";

    public const string Keyboard_command = "\uEAE0";

    public const string Keyboard_option = "\uEADF";

    public const string Lock_reset = "\uEADE";

    /// <summary>
    /// Start (E089) is an outlier in a group whose other values lie between EADD and EAE8. It is
    /// another example of how far values can stray within a name-sorted group.
    /// </summary>
    public const string Start = "\uE089";

    public const string Text_decrease = "\uEADD";

    public const string Text_increase = "\uEAE2";

    public const string Watch_off = "\uEAE3";

    public const string Keyboard_command_key = "\uEAE7";

    public const string Keyboard_control_key = "\uEAE6";

    public const string Keyboard_option_key = "\uEAE8";

    public const string Balance = "\uEAF6";

    public const string Co_present = "\uEAF0";

    public const string Commit = "\uEAF5";

    public const string Currency_franc = "\uEAFA";

    public const string Currency_lira = "\uEAEF";

    public const string Currency_pound = "\uEAF1";

    public const string Currency_ruble = "\uEAEC";

    public const string Currency_rupee = "\uEAF7";

    public const string Currency_yen = "\uEAFB";

    public const string Currency_yuan = "\uEAF9";

    public const string File_open = "\uEAF3";

    public const string Flag_circle = "\uEAF8";

    public const string Join_full = "\uEAEB";

    public const string Join_inner = "\uEAF4";

    public const string Join_left = "\uEAF2";

    public const string Join_right = "\uEAEA";

    public const string Sports_martial_arts = "\uEAE9";

    public const string Sync_lock = "\uEAEE";

    public const string Cloud_sync = "\uEB5A";

    public const string Contrast = "\uEB37";

    public const string Filter_alt_off = "\uEB32";

    public const string Filter_list_off = "\uEB57";

    public const string Folder_delete = "\uEB34";

    public const string Folder_zip = "\uEB2C";

    public const string Hexagon = "\uEB39";

    public const string Lan = "\uEB2F";

    public const string Pentagon = "\uEB50";

    public const string Percent = "\uEB58";

    public const string Pinch = "\uEB38";

    public const string Rectangle = "\uEB54";

    public const string Satellite_alt = "\uEB3A";

    public const string Square = "\uEB36";

    public const string Swipe_down = "\uEB53";

    public const string Swipe_down_alt = "\uEB30";

    public const string Swipe_left = "\uEB59";

    public const string Swipe_left_alt = "\uEB33";

    public const string Swipe_right = "\uEB52";

    public const string Swipe_right_alt = "\uEB56";

    public const string Swipe_up = "\uEB2E";

    public const string Swipe_up_alt = "\uEB35";

    public const string Swipe_vertical = "\uEB51";

    public const string Wifi_find = "\uEB31";

    public const string Zoom_in_map = "\uEB2D";

    public const string Assured_workload = "\uEB6F";

    public const string Bedtime_off = "\uEB76";

    public const string Boy = "\uEB67";

    public const string Currency_exchange = "\uEB70";

    public const string Deblur = "\uEB77";

    public const string Domain_add = "\uEB62";

    public const string Elderly_woman = "\uEB69";

    public const string Format_overline = "\uEB65";

    public const string Girl = "\uEB68";

    public const string Install_desktop = "\uEB71";

    public const string Install_mobile = "\uEB72";

    public const string Move_down = "\uEB61";

    public const string Move_up = "\uEB64";

    public const string Save_as = "\uEB60";

    public const string Scale = "\uEB5F";

    public const string Ssid_chart = "\uEB66";

    public const string View_comfy_alt = "\uEB73";

    public const string View_compact_alt = "\uEB74";

    public const string View_cozy = "\uEB75";

    public const string Wifi_channel = "\uEB6A";

    public const string Wifi_password = "\uEB6B";

    /// <summary>
    /// _123 (EB8D) needs the leading underscore because it starts with a digit. Abc (EB94) follows
    /// it in name order, since the underscore's code (0x5F) is below the lowercase letters but
    /// above the uppercase ones. In ordinal order, _123 would therefore sort after Abc, so this
    /// group's order is not strictly ordinal.
    /// </summary>
    public const string _123 = "\uEB8D";

    public const string Abc = "\uEB94";

    public const string Add_card = "\uEB86";

    public const string Audio_file = "\uEB82";

    public const string Css = "\uEB93";

    public const string Difference = "\uEB7D";

    public const string Event_repeat = "\uEB7B";

    public const string Folder_off = "\uEB83";

    public const string Hls = "\uEB8A";

    public const string Hls_off = "\uEB8C";

    public const string Html = "\uEB7E";

    public const string Javascript = "\uEB7C";

    public const string Key_off = "\uEB84";

    public const string Newspaper = "\uEB81";

    public const string Php = "\uEB8F";

    public const string Playlist_remove = "\uEB80";

    public const string Question_mark = "\uEB8B";

    public const string Shopping_cart_checkout = "\uEB88";

    public const string Signpost = "\uEB91";

    public const string Stadium = "\uEB90";

    public const string Terminal = "\uEB8E";

    public const string Video_file = "\uEB87";

    public const string View_kanban = "\uEB7F";

    public const string View_timeline = "\uEB85";

    public const string Vpn_key_off = "\uEB7A";

    public const string Webhook = "\uEB92";

    public const string Cell_tower = "\uEBBA";

    public const string Data_thresholding = "\uEB9F";

    public const string Density_large = "\uEBA9";

    public const string Density_medium = "\uEB9E";

    public const string Density_small = "\uEBA8";

    public const string Deselect = "\uEBB6";

    public const string Display_settings = "\uEB97";

    public const string Factory = "\uEBBC";

    public const string Fork_left = "\uEBA0";

    public const string Fork_right = "\uEBAC";

    public const string Mark_unread_chat_alt = "\uEB9D";

    public const string Merge = "\uEB98";

    public const string Pan_tool_alt = "\uEBB9";

    public const string Polyline = "\uEBBB";

    public const string Ramp_left = "\uEB9C";

    public const string Ramp_right = "\uEB96";

    public const string Rocket = "\uEBA5";

    public const string Rocket_launch = "\uEB9B";

    public const string Roundabout_left = "\uEB99";

    public const string Roundabout_right = "\uEBA3";

    public const string Straight = "\uEB95";

    public const string Turn_left = "\uEBA6";

    public const string Turn_right = "\uEBAB";

    public const string Turn_sharp_left = "\uEBA7";

    public const string Turn_sharp_right = "\uEBAA";

    public const string Turn_slight_left = "\uEBA4";

    public const string Turn_slight_right = "\uEB9A";

    public const string U_turn_left = "\uEBA1";

    public const string U_turn_right = "\uEBA2";

    public const string Warehouse = "\uEBB8";

    public const string Browse_gallery = "\uEBD1";

    public const string Calendar_month = "\uEBCC";

    public const string Currency_bitcoin = "\uEBC5";

    public const string Discount = "\uEBC9";

    public const string Folder_copy = "\uEBBD";

    public const string Handshake = "\uEBCB";

    public const string Network_ping = "\uEBCA";

    public const string Output = "\uEBBE";

    public const string Roller_skating = "\uEBCD";

    public const string Scoreboard = "\uEBD0";

    public const string Scuba_diving = "\uEBCE";

    public const string Sports_gymnastics = "\uEBC4";

    public const string Tire_repair = "\uEBC8";

    public const string Vape_free = "\uEBC6";

    public const string Vaping_rooms = "\uEBCF";

    /// <summary>
    /// The digit in the Battery_ names does not predict the value. Battery_0_bar is EBDC,
    /// Battery_1_bar is EBD9, Battery_2_bar is EBE0, and Battery_6_bar is the lowest at EBD2. Code
    /// that picks a member by adding a level to a base code point would get the wrong one; the
    /// names themselves have to be used.
    /// </summary>
    public const string Battery_0_bar = "\uEBDC";

    public const string Battery_1_bar = "\uEBD9";

    public const string Battery_2_bar = "\uEBE0";

    public const string Battery_3_bar = "\uEBDD";

    public const string Battery_4_bar = "\uEBE2";

    public const string Battery_5_bar = "\uEBD4";

    public const string Battery_6_bar = "\uEBD2";

    public const string Cyclone = "\uEBD5";

    public const string Devices_fold = "\uEBDE";

    public const string Flood = "\uEBE6";

    public const string Landslide = "\uEBD7";

    public const string Network_wifi_1_bar = "\uEBE4";

    public const string Network_wifi_2_bar = "\uEBD6";

    public const string Network_wifi_3_bar = "\uEBE1";

    public const string Severe_cold = "\uEBD3";

    public const string Sign_language = "\uEBE5";

    public const string Signal_cellular_alt_1_bar = "\uEBDF";

    public const string Signal_cellular_alt_2_bar = "\uEBE3";

    public const string Thunderstorm = "\uEBDB";

    public const string Tsunami = "\uEBD8";

    public const string Volcano = "\uEBDA";

    /// <summary>
    /// Wifi_1_bar (E4CA) and Wifi_2_bar (E4D9) lie far below the surrounding EBxx values. They are
    /// also separate from Network_wifi_1_bar (EBE4) and Network_wifi_2_bar (EBD6).
    /// </summary>
    public const string Wifi_1_bar = "\uE4CA";

    public const string Wifi_2_bar = "\uE4D9";

    public const string Car_crash = "\uEBF2";

    public const string Crisis_alert = "\uEBE9";

    public const string Emergency_recording = "\uEBF4";

    public const string Emergency_share = "\uEBF6";

    public const string Manage_history = "\uEBE7";

    public const string Medical_information = "\uEBED";

    public const string Minor_crash = "\uEBF1";

    public const string No_crash = "\uEBF0";

    public const string Noise_aware = "\uEBEC";

    public const string Noise_control_off = "\uEBF3";

    public const string Safety_check = "\uEBEF";

    public const string Screen_rotation_alt = "\uEBEE";

    public const string Sos = "\uEBF7";

    public const string Spatial_audio = "\uEBEB";

    public const string Spatial_audio_off = "\uEBE8";

    public const string Spatial_tracking = "\uEBEA";

    public const string Lightbulb_circle = "\uEBFE";

    public const string On_device_training = "\uEBFD";

    public const string Remove_road = "\uEBFC";

    public const string Screenshot_monitor = "\uEC08";

    /// <summary>
    /// Tornado (E199) and Troubleshoot (E1D2) are outliers in a group whose other values are EBFC
    /// to EC09.
    /// </summary>
    public const string Tornado = "\uE199";

    public const string Troubleshoot = "\uE1D2";

    public const string Work_history = "\uEC09";

    /// <summary>
    /// The group from Auto_mode to Wind_power uses EC0A to EC20, plus Blinds at E286. Apart from
    /// the first few entries, the values in this group fall by one line after line, from EC1F down
    /// to EC0C.
    /// </summary>
    public const string Auto_mode = "\uEC20";

    public const string Blinds = "\uE286";

    public const string Blinds_closed = "\uEC1F";

    public const string Curtains = "\uEC1E";

    public const string Curtains_closed = "\uEC1D";

    public const string Electric_bolt = "\uEC1C";

    public const string Electric_meter = "\uEC1B";

    public const string Energy_savings_leaf = "\uEC1A";

    public const string Gas_meter = "\uEC19";

    public const string Heat_pump = "\uEC18";

    public const string Lyrics = "\uEC0B";

    public const string Mail_lock = "\uEC0A";

    public const string Mode_fan_off = "\uEC17";

    public const string Nest_cam_wired_stand = "\uEC16";

    public const string Oil_barrel = "\uEC15";

    public const string Propane = "\uEC14";

    public const string Propane_tank = "\uEC13";

    public const string Roller_shades = "\uEC12";

    public const string Roller_shades_closed = "\uEC11";

    public const string Sensor_occupied = "\uEC10";

    public const string Solar_power = "\uEC0F";

    public const string Vertical_shades = "\uEC0E";

    public const string Vertical_shades_closed = "\uEC0D";

    public const string Wind_power = "\uEC0C";

    /// <summary>
    /// _18_up_rating takes F8FD, near the top of the Private Use Area. The group it opens includes
    /// Wallet at F8FF, the last code point of that area, so no single-unit value in the class goes
    /// higher.
    /// </summary>
    public const string _18_up_rating = "\uF8FD";

    public const string Broadcast_on_home = "\uF8F8";

    public const string Broadcast_on_personal = "\uF8F9";

    public const string Desk = "\uF8F4";

    public const string Lock_person = "\uF8F3";

    public const string No_adult_content = "\uF8FE";

    public const string Wallet = "\uF8FF";

    public const string Width_full = "\uF8F5";

    public const string Width_normal = "\uF8F6";

    public const string Width_wide = "\uF8F7";

    public const string Add_home = "\uF8EB";

    public const string Add_home_work = "\uF8ED";

    public const string Dataset = "\uF8EE";

    public const string Dataset_linked = "\uF8EF";

    public const string Fire_hydrant_alt = "\uF8F1";

    public const string Fire_truck = "\uF8F2";

    public const string Psychology_alt = "\uF8EA";

    public const string Repartition = "\uF8E8";

    public const string Transcribe = "\uF8EC";

    public const string Type_specimen = "\uF8F0";

    /// <summary>
    /// This group, from Arrow_outward to Woman_2, uses F8CE to F8E7 in name order. The numbered
    /// Diversity_, Face_, Groups_, Man_ and Person_ members step by one in value within each name
    /// family.
    /// </summary>
    public const string Arrow_outward = "\uF8CE";

    public const string Assist_walker = "\uF8D5";

    public const string Blind = "\uF8D6";

    public const string Contact_emergency = "\uF8D1";

    public const string Diversity_1 = "\uF8D7";

    public const string Diversity_2 = "\uF8D8";

    public const string Diversity_3 = "\uF8D9";

    public const string Face_2 = "\uF8DA";

    public const string Face_3 = "\uF8DB";

    public const string Face_4 = "\uF8DC";

    public const string Face_5 = "\uF8DD";

    public const string Face_6 = "\uF8DE";

    public const string Groups_2 = "\uF8DF";

    public const string Groups_3 = "\uF8E0";

    public const string Macro_off = "\uF8D2";

    public const string Man_2 = "\uF8E1";

    public const string Man_3 = "\uF8E2";

    public const string Man_4 = "\uF8E3";

    public const string Person_2 = "\uF8E4";

    public const string Person_3 = "\uF8E5";

    public const string Person_4 = "\uF8E6";

    public const string Shape_line = "\uF8D3";

    public const string Unfold_less_double = "\uF8CF";

    public const string Unfold_more_double = "\uF8D0";

    public const string Woman_2 = "\uF8E7";

    /// <summary>
    /// Fluorescent (EC31) is the near-identically named counterpart of Flourescent (F00D). Both
    /// compile as separate members with different values.
    /// </summary>
    public const string Fluorescent = "\uEC31";

    public const string Video_chat = "\uF8A0";

    public const string Edit_document = "\uF88C";

    public const string Edit_square = "\uF88D";

    public const string File_upload_off = "\uF886";

    public const string Dew_point = "\uF879";

    /// <summary>
    /// Barcode_reader to Trolley fall between F85C and F86E, but not in name order: Shelves is F86E
    /// while Trolley is F86B.
    /// </summary>
    public const string Barcode_reader = "\uF85C";

    public const string Conveyor_belt = "\uF867";

    public const string Forklift = "\uF868";

    public const string Front_loader = "\uF869";

    public const string Pallet = "\uF86A";

    public const string Shelves = "\uF86E";

    public const string Trolley = "\uF86B";

    public const string Assignment_add = "\uF848";

    public const string Format_list_bulleted_add = "\uF849";

    public const string Rebase_edit = "\uF846";

    /// <summary>
    /// Movie_edit is the last member. Position means nothing to the compiler, so a new member can
    /// go anywhere, but its name must differ from every existing one. No check limits a new value
    /// to the Private Use Area or to a single code unit.
    /// </summary>
    public const string Movie_edit = "\uF840";
}
