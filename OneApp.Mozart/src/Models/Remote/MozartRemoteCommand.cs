/*
 * Holds command names for a remote control as string constants only, with no fields, methods or
 * state. Because each value is a compile-time constant, it can be used in switch case labels and
 * attribute arguments. Apart from Tase_select_livetv, every constant name is its value with the
 * slash removed: "Light/Func12" is LightFunc12 and "T/lg_vol_up" is Tlg_vol_up.
 */
namespace OneApp.Mozart.Models.Remote
{
    /// <summary>
    /// Holds the remote-control key command names as string constants, grouped by prefix: bare
    /// names, "T/lg_", "T/dratedex_", "T/btb_source_", "Light/" and "Control/". Each value is the exact
    /// text of the command, so renaming a constant is safe but changing its string changes what is
    /// sent or matched.
    /// </summary>
    internal class MozartRemoteCommand
    {
        /// <summary>
        /// The ten digit names are "Digit" followed by the decimal digit, and the same ten texts
        /// reappear after the "Light/" and "Control/" prefixes.
        /// </summary>
        public const string Digit0 = "Digit0";
        public const string Digit1 = "Digit1";
        public const string Digit2 = "Digit2";
        public const string Digit3 = "Digit3";
        public const string Digit4 = "Digit4";
        public const string Digit5 = "Digit5";
        public const string Digit6 = "Digit6";
        public const string Digit7 = "Digit7";
        public const string Digit8 = "Digit8";
        public const string Digit9 = "Digit9";
        /// <summary>
        /// Select, Up, Down, Left and Right also appear as suffixes in the "Light/" and "Control/"
        /// groups; Search has no prefixed form.
        /// </summary>
        public const string Search = "Search";
        public const string Select = "Select";
        public const string Up = "Up";
        public const string Down = "Down";
        public const string Left = "Left";
        public const string Right = "Right";
        public const string Exit = "Exit";
        public const string Back = "Back";
        /// <summary>
        /// Pause and Resume are strings separate from Play. Only Play and Stop among these four
        /// have "Light/" and "Control/" counterparts.
        /// </summary>
        public const string Play = "Play";
        public const string Pause = "Pause";
        public const string Resume = "Resume";
        public const string Stop = "Stop";
        /// <summary>
        /// These are four distinct texts. C# string equality is ordinal and case-sensitive, so
        /// "wind" or "WIND" would match none of them.
        /// </summary>
        public const string Wind = "Wind";
        public const string Rewind = "Rewind";
        public const string Forward = "Forward";
        public const string Backwards = "Backwards";
        /// <summary>
        /// StepUp and StepDown are distinct from Up and Down; comparing against one never matches
        /// the other.
        /// </summary>
        public const string StepUp = "StepUp";
        public const string StepDown = "StepDown";
        /// <summary>
        /// Each bare value equals its constant name, so nameof(Root) and Root yield the same text;
        /// this holds for every bare name in this class.
        /// </summary>
        public const string Root = "Root";
        public const string Options = "Options";
        public const string ElectronicProgramGuide = "ElectronicProgramGuide";
        public const string Text = "Text";
        public const string Information = "Information";
        public const string Languages = "Languages";
        public const string Subtitles = "Subtitles";
        public const string Record = "Record";
        /// <summary>
        /// The bare colour names run Blue, Red, Green, Yellow, while the prefixed groups list Red,
        /// Green, Yellow, Blue. Order does not matter, since each is looked up by its own constant.
        /// </summary>
        public const string Blue = "Blue";
        public const string Red = "Red";
        public const string Green = "Green";
        public const string Yellow = "Yellow";
        public const string AudioDescription = "AudioDescription";
        public const string LiveZoom = "LiveZoom";
        public const string MultiView = "MultiView";
        public const string Recent = "Recent";
        public const string Sleep = "Sleep";
        public const string TextOptions = "TextOptions";
        public const string DataBroadcasting = "DataBroadcasting";
        public const string Terrestrial = "Terrestrial";
        /// <summary>
        /// These three differ only after "Satellite", and the lowercase k in "Satellite4k" is part
        /// of the exact text, so "Satellite4K" would not match.
        /// </summary>
        public const string SatelliteBS = "SatelliteBS";
        public const string SatelliteCS = "SatelliteCS";
        public const string Satellite4k = "Satellite4k";
        public const string ThreeDigitInput = "ThreeDigitInput";
        public const string JapanDisplay = "JapanDisplay";
        public const string SecondAudioProgram = "SecondAudioProgram";
        public const string ClosedCaption = "ClosedCaption";
        public const string AudioLanguage = "AudioLanguage";
        /// <summary>
        /// The lowercase v is significant: "TVList" is a different string.
        /// </summary>
        public const string TvList = "TvList";
        public const string ScreenRemote = "ScreenRemote";
        public const string Settings = "Settings";
        /// <summary>
        /// Headphones on and off are two separate strings, not one value with a flag.
        /// </summary>
        public const string HeadphonesOn = "HeadphonesOn";
        public const string HeadphonesOff = "HeadphonesOff";
        /// <summary>
        /// "Mute" and "T/lg_mute" are different strings, so matching one does not catch the other.
        /// </summary>
        public const string Mute = "Mute";
        public const string ContextVideo = "ContextVideo";
        public const string ContextMusic = "ContextMusic";
        /// <summary>
        /// The personalization names are numbered from 1 to 4, not from 0.
        /// </summary>
        public const string Personalization1 = "Personalization1";
        public const string Personalization2 = "Personalization2";
        public const string Personalization3 = "Personalization3";
        public const string Personalization4 = "Personalization4";
        public const string Standby = "Standby";

        /// <summary>
        /// Three more bare names, each equal to its constant name like the list above.
        /// </summary>
        public const string Netflix = "Netflix";
        public const string Amazon = "Amazon";
        public const string HomeControl = "HomeControl";

        /// <summary>
        /// Join stands alone here, and its text is also the last suffix in both the "Light/" and
        /// "Control/" groups.
        /// </summary>
        public const string Join = "Join";

        // "T/lg_"
        public const string Tlg_3d = "T/lg_3d";
        /// <summary>
        /// This group lists its suffixes in ordinal order, from "3d" to "zoom", with '_' sorting
        /// before letters, so "a_conf" precedes "ad"; keeping that order makes a duplicate easy to
        /// spot. It holds 80 entries.
        /// </summary>
        public const string Tlg_a_conf = "T/lg_a_conf";
        public const string Tlg_ad = "T/lg_ad";
        public const string Tlg_alarm = "T/lg_alarm";
        public const string Tlg_app = "T/lg_app";
        public const string Tlg_av = "T/lg_av";
        public const string Tlg_back = "T/lg_back";
        public const string Tlg_blue = "T/lg_blue";
        public const string Tlg_data = "T/lg_data";
        /// <summary>
        /// Digits here are spelled "dig" plus the digit, e.g. "T/lg_dig7", unlike the bare
        /// "Digit7".
        /// </summary>
        public const string Tlg_dig0 = "T/lg_dig0";
        public const string Tlg_dig1 = "T/lg_dig1";
        public const string Tlg_dig2 = "T/lg_dig2";
        public const string Tlg_dig3 = "T/lg_dig3";
        public const string Tlg_dig4 = "T/lg_dig4";
        public const string Tlg_dig5 = "T/lg_dig5";
        public const string Tlg_dig6 = "T/lg_dig6";
        public const string Tlg_dig7 = "T/lg_dig7";
        public const string Tlg_dig8 = "T/lg_dig8";
        public const string Tlg_dig9 = "T/lg_dig9";
        public const string Tlg_down = "T/lg_down";
        public const string Tlg_dtv_ant = "T/lg_dtv_ant";
        public const string Tlg_dtv_cab = "T/lg_dtv_cab";
        public const string Tlg_e_save = "T/lg_e_save";
        public const string Tlg_enter = "T/lg_enter";
        public const string Tlg_exit = "T/lg_exit";
        public const string Tlg_fav = "T/lg_fav";
        public const string Tlg_green = "T/lg_green";
        public const string Tlg_guide = "T/lg_guide";
        public const string Tlg_h_menu = "T/lg_h_menu";
        /// <summary>
        /// "T/lg_hdmi1" and "T/lg_hdmi1_in" are separate strings; an exact comparison against one
        /// never matches the other.
        /// </summary>
        public const string Tlg_hdmi1 = "T/lg_hdmi1";
        public const string Tlg_hdmi1_in = "T/lg_hdmi1_in";
        public const string Tlg_hdmi2 = "T/lg_hdmi2";
        public const string Tlg_hdmi2_in = "T/lg_hdmi2_in";
        public const string Tlg_hdmi3_in = "T/lg_hdmi3_in";
        public const string Tlg_hdmi4_in = "T/lg_hdmi4_in";
        public const string Tlg_home = "T/lg_home";
        public const string Tlg_info = "T/lg_info";
        public const string Tlg_input = "T/lg_input";
        public const string Tlg_l_menu = "T/lg_l_menu";
        public const string Tlg_left = "T/lg_left";
        public const string Tlg_list = "T/lg_list";
        public const string Tlg_menu = "T/lg_menu";
        public const string Tlg_minus = "T/lg_minus";
        public const string Tlg_mute = "T/lg_mute";
        public const string Tlg_next = "T/lg_next";
        /// <summary>
        /// "p_down" and "p_up" are distinct from "vol_down" and "vol_up" and from "down" and "up".
        /// </summary>
        public const string Tlg_p_down = "T/lg_p_down";
        public const string Tlg_p_up = "T/lg_p_up";
        public const string Tlg_pause = "T/lg_pause";
        public const string Tlg_pict = "T/lg_pict";
        public const string Tlg_pip = "T/lg_pip";
        public const string Tlg_play = "T/lg_play";
        public const string Tlg_portal = "T/lg_portal";
        /// <summary>
        /// Power has three separate strings here: "power", "pwr_off" and "pwr_on".
        /// </summary>
        public const string Tlg_power = "T/lg_power";
        public const string Tlg_prev = "T/lg_prev";
        public const string Tlg_pwr_off = "T/lg_pwr_off";
        public const string Tlg_pwr_on = "T/lg_pwr_on";
        public const string Tlg_q_menu = "T/lg_q_menu";
        public const string Tlg_qview = "T/lg_qview";
        public const string Tlg_ratio = "T/lg_ratio";
        public const string Tlg_rec = "T/lg_rec";
        public const string Tlg_red = "T/lg_red";
        public const string Tlg_right = "T/lg_right";
        public const string Tlg_scr_rem = "T/lg_scr_rem";
        public const string Tlg_simpl = "T/lg_simpl";
        public const string Tlg_sleep = "T/lg_sleep";
        public const string Tlg_soccer = "T/lg_soccer";
        public const string Tlg_sound = "T/lg_sound";
        public const string Tlg_stop = "T/lg_stop";
        public const string Tlg_sub = "T/lg_sub";
        public const string Tlg_t_opt = "T/lg_t_opt";
        public const string Tlg_tv_pc = "T/lg_tv_pc";
        public const string Tlg_tv_rad = "T/lg_tv_rad";
        public const string Tlg_txt = "T/lg_txt";
        public const string Tlg_u_guide = "T/lg_u_guide";
        public const string Tlg_up = "T/lg_up";
        public const string Tlg_vol_down = "T/lg_vol_down";
        public const string Tlg_vol_up = "T/lg_vol_up";
        public const string Tlg_w_ok = "T/lg_w_ok";
        public const string Tlg_yellow = "T/lg_yellow";
        public const string Tlg_zoom = "T/lg_zoom";

        // "T/dratedex_"
        public const string Tase_select_livetv = "T/dratedex_select_livetv";

        // "T/btb_source_"
        public const string Tbtb_source_hdmi_1 = "T/btb_source_hdmi_1";
        /// <summary>
        /// Suffixes here mix numbers ("hdmi_1") and letters ("hdmi_a"), each its own exact string.
        /// </summary>
        public const string Tbtb_source_hdmi_3 = "T/btb_source_hdmi_3";
        public const string Tbtb_source_hdmi_4 = "T/btb_source_hdmi_4";
        public const string Tbtb_source_hdmi_a = "T/btb_source_hdmi_a";
        public const string Tbtb_source_hdmi_b = "T/btb_source_hdmi_b";
        public const string Tbtb_source_hdmi_c = "T/btb_source_hdmi_c";
        public const string Tbtb_source_linein = "T/btb_source_linein";
        /// <summary>
        /// "T/btb_source_livetv", "T/btb_source_tv" and "T/dratedex_select_livetv" all end in "tv"
        /// but are unequal, so only exact equality tells them apart.
        /// </summary>
        public const string Tbtb_source_livetv = "T/btb_source_livetv";
        public const string Tbtb_source_tv = "T/btb_source_tv";

        /// <summary>
        /// The "Light/" group has 64 entries: ten digits, forty functions, four transport keys,
        /// four colours, four arrows, Select and Join. It matches the "Control/" group one for one,
        /// in the same order.
        /// </summary>
        public const string LightDigit0 = "Light/Digit0";
        public const string LightDigit1 = "Light/Digit1";
        public const string LightDigit2 = "Light/Digit2";
        public const string LightDigit3 = "Light/Digit3";
        public const string LightDigit4 = "Light/Digit4";
        public const string LightDigit5 = "Light/Digit5";
        public const string LightDigit6 = "Light/Digit6";
        public const string LightDigit7 = "Light/Digit7";
        public const string LightDigit8 = "Light/Digit8";
        public const string LightDigit9 = "Light/Digit9";
        /// <summary>
        /// Function numbers run from 1 to 40 without zero padding, so "Light/Func10" sorts before
        /// "Light/Func2" under ordinal comparison.
        /// </summary>
        public const string LightFunc1 = "Light/Func1";
        public const string LightFunc2 = "Light/Func2";
        public const string LightFunc3 = "Light/Func3";
        public const string LightFunc4 = "Light/Func4";
        public const string LightFunc5 = "Light/Func5";
        public const string LightFunc6 = "Light/Func6";
        public const string LightFunc7 = "Light/Func7";
        public const string LightFunc8 = "Light/Func8";
        public const string LightFunc9 = "Light/Func9";
        public const string LightFunc10 = "Light/Func10";
        public const string LightFunc11 = "Light/Func11";
        public const string LightFunc12 = "Light/Func12";
        public const string LightFunc13 = "Light/Func13";
        public const string LightFunc14 = "Light/Func14";
        public const string LightFunc15 = "Light/Func15";
        public const string LightFunc16 = "Light/Func16";
        public const string LightFunc17 = "Light/Func17";
        public const string LightFunc18 = "Light/Func18";
        public const string LightFunc19 = "Light/Func19";
        public const string LightFunc20 = "Light/Func20";
        public const string LightFunc21 = "Light/Func21";
        public const string LightFunc22 = "Light/Func22";
        public const string LightFunc23 = "Light/Func23";
        public const string LightFunc24 = "Light/Func24";
        public const string LightFunc25 = "Light/Func25";
        public const string LightFunc26 = "Light/Func26";
        public const string LightFunc27 = "Light/Func27";
        public const string LightFunc28 = "Light/Func28";
        public const string LightFunc29 = "Light/Func29";
        public const string LightFunc30 = "Light/Func30";
        public const string LightFunc31 = "Light/Func31";
        public const string LightFunc32 = "Light/Func32";
        public const string LightFunc33 = "Light/Func33";
        public const string LightFunc34 = "Light/Func34";
        public const string LightFunc35 = "Light/Func35";
        public const string LightFunc36 = "Light/Func36";
        public const string LightFunc37 = "Light/Func37";
        public const string LightFunc38 = "Light/Func38";
        public const string LightFunc39 = "Light/Func39";
        public const string LightFunc40 = "Light/Func40";
        /// <summary>
        /// Only Play, Stop, Rewind and Wind carry this prefix; Pause, Resume and Forward do not.
        /// </summary>
        public const string LightPlay = "Light/Play";
        public const string LightStop = "Light/Stop";
        public const string LightRewind = "Light/Rewind";
        public const string LightWind = "Light/Wind";
        /// <summary>
        /// The four colours carry the same names as the bare colour keys, with the prefix added.
        /// </summary>
        public const string LightRed = "Light/Red";
        public const string LightGreen = "Light/Green";
        public const string LightYellow = "Light/Yellow";
        public const string LightBlue = "Light/Blue";
        /// <summary>
        /// The four arrows and Select use the bare navigation names after the prefix.
        /// </summary>
        public const string LightUp = "Light/Up";
        public const string LightDown = "Light/Down";
        public const string LightLeft = "Light/Left";
        public const string LightRight = "Light/Right";
        public const string LightSelect = "Light/Select";
        public const string LightJoin = "Light/Join";

        /// <summary>
        /// Swapping the "Light/" prefix for "Control/" turns any entry above into its counterpart
        /// here, e.g. "Light/Func7" becomes "Control/Func7".
        /// </summary>
        public const string ControlDigit0 = "Control/Digit0";
        public const string ControlDigit1 = "Control/Digit1";
        public const string ControlDigit2 = "Control/Digit2";
        public const string ControlDigit3 = "Control/Digit3";
        public const string ControlDigit4 = "Control/Digit4";
        public const string ControlDigit5 = "Control/Digit5";
        public const string ControlDigit6 = "Control/Digit6";
        public const string ControlDigit7 = "Control/Digit7";
        public const string ControlDigit8 = "Control/Digit8";
        public const string ControlDigit9 = "Control/Digit9";
        /// <summary>
        /// There are forty function entries, numbered 1 to 40, unpadded like the "Light/" ones.
        /// </summary>
        public const string ControlFunc1 = "Control/Func1";
        public const string ControlFunc2 = "Control/Func2";
        public const string ControlFunc3 = "Control/Func3";
        public const string ControlFunc4 = "Control/Func4";
        public const string ControlFunc5 = "Control/Func5";
        public const string ControlFunc6 = "Control/Func6";
        public const string ControlFunc7 = "Control/Func7";
        public const string ControlFunc8 = "Control/Func8";
        public const string ControlFunc9 = "Control/Func9";
        public const string ControlFunc10 = "Control/Func10";
        public const string ControlFunc11 = "Control/Func11";
        public const string ControlFunc12 = "Control/Func12";
        public const string ControlFunc13 = "Control/Func13";
        public const string ControlFunc14 = "Control/Func14";
        public const string ControlFunc15 = "Control/Func15";
        public const string ControlFunc16 = "Control/Func16";
        public const string ControlFunc17 = "Control/Func17";
        public const string ControlFunc18 = "Control/Func18";
        public const string ControlFunc19 = "Control/Func19";
        public const string ControlFunc20 = "Control/Func20";
        public const string ControlFunc21 = "Control/Func21";
        public const string ControlFunc22 = "Control/Func22";
        public const string ControlFunc23 = "Control/Func23";
        public const string ControlFunc24 = "Control/Func24";
        public const string ControlFunc25 = "Control/Func25";
        public const string ControlFunc26 = "Control/Func26";
        public const string ControlFunc27 = "Control/Func27";
        public const string ControlFunc28 = "Control/Func28";
        public const string ControlFunc29 = "Control/Func29";
        public const string ControlFunc30 = "Control/Func30";
        public const string ControlFunc31 = "Control/Func31";
        public const string ControlFunc32 = "Control/Func32";
        public const string ControlFunc33 = "Control/Func33";
        public const string ControlFunc34 = "Control/Func34";
        public const string ControlFunc35 = "Control/Func35";
        public const string ControlFunc36 = "Control/Func36";
        public const string ControlFunc37 = "Control/Func37";
        public const string ControlFunc38 = "Control/Func38";
        public const string ControlFunc39 = "Control/Func39";
        public const string ControlFunc40 = "Control/Func40";
        /// <summary>
        /// The transport, colour and arrow entries follow in the same order as in the "Light/"
        /// group.
        /// </summary>
        public const string ControlPlay = "Control/Play";
        public const string ControlStop = "Control/Stop";
        public const string ControlRewind = "Control/Rewind";
        public const string ControlWind = "Control/Wind";
        public const string ControlRed = "Control/Red";
        public const string ControlGreen = "Control/Green";
        public const string ControlYellow = "Control/Yellow";
        public const string ControlBlue = "Control/Blue";
        public const string ControlUp = "Control/Up";
        public const string ControlDown = "Control/Down";
        public const string ControlLeft = "Control/Left";
        public const string ControlRight = "Control/Right";
        public const string ControlSelect = "Control/Select";
        /// <summary>
        /// Last entry of the "Control/" group. Adding a suffix to only one of the two prefixed
        /// groups ends their one-for-one match.
        /// </summary>
        public const string ControlJoin = "Control/Join";

    }
}
