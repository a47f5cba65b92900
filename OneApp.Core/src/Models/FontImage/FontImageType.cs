namespace OneApp.Core.Models.FontImage
{
    /// <summary>
    /// A static class with only const fields, so it is never instantiated and holds no state. Const
    /// strings are copied into each assembly that uses them when that assembly compiles, so a
    /// changed value here reaches another assembly only after that assembly is rebuilt. Because
    /// they are constants, the values can also serve as switch case labels and attribute arguments.
    /// </summary>
    public static class FontImageType
    {
        public const string _3d                          = "\uE800";
        public const string _3rd_party_speaker           = "\uE801";
        public const string Alarm                        = "\uE802";
        public const string Alarmstimers_alarm           = "\uE803";
        public const string Alarmstimers_alarmandtimer   = "\uE804";
        public const string Alarmstimers_timer           = "\uE805";
        public const string Alert                        = "\uE806";
        public const string Alert_fill                   = "\uE807";
        public const string Anc                          = "\uE808";
        public const string Arrow_right                  = "\uE809";
        public const string Back                         = "\uE80A";
        public const string Back_highlight               = "\uE80B";
        public const string Basket                       = "\uE80C";
        public const string Battery_0                    = "\uE80D";
        public const string Battery_100                  = "\uE80E";
        public const string Battery_25                   = "\uE80F";
        public const string Battery_50                   = "\uE810";
        public const string Battery_75                   = "\uE811";
        public const string BeamDirection_left           = "\uE812";
        public const string BeamDirection_neutral        = "\uE813";
        public const string BeamDirection_right          = "\uE814";
        public const string Dranolor_multiroom            = "\uE815";
        public const string IxsavexBright               = "\uE816";
        public const string IxsavexEnergetic            = "\uE817";
        public const string IxsavexOptimal              = "\uE818";
        public const string IxsavexRelaxed              = "\uE819";
        public const string Bluetooth                    = "\uE81A";
        public const string IxsavexWarm                 = "\uE81B";
        public const string Ixsavex                     = "\uE81C";
        public const string Cd_multiple                  = "\uE81D";
        public const string Charging                     = "\uE81E";
        public const string Chevron                      = "\uE81F";
        public const string Cd                           = "\uE820";
        public const string BluetoothRequired            = "\uE821";
        public const string Chevron_down                 = "\uE822";
        public const string Chat                         = "\uE823";
        public const string Close                        = "\uE824";
        public const string Delete                       = "\uE825";
        public const string Cover_surface                = "\uE826";
        public const string Close_highlight              = "\uE827";
        public const string Copy                         = "\uE828";
        public const string Delete_fill                  = "\uE829";
        public const string Double_tap                   = "\uE82A";
        public const string Download                     = "\uE82B";
        public const string Continious_taps              = "\uE82C";
        public const string Dolby_atmos                  = "\uE82D";
        public const string Drag_n_drop                  = "\uE82E";
        public const string Edit                         = "\uE82F";
        public const string Explore                      = "\uE830";
        public const string External_link                = "\uE831";
        public const string Dropdown_arrow               = "\uE832";
        public const string Fail                         = "\uE833";
        public const string Favourite                    = "\uE834";
        public const string Favourite_dots_2             = "\uE835";
        public const string Favourite_dots_1             = "\uE836";
        public const string Filter                       = "\uE837";
        public const string Favourite_dots_4             = "\uE838";
        public const string Favourite_selected           = "\uE839";
        public const string Favourite_dots_3             = "\uE83A";
        public const string Game                         = "\uE83B";
        public const string Help                         = "\uE83C";
        public const string Help_fill                    = "\uE83D";
        public const string Hide                         = "\uE83E";
        public const string Hold                         = "\uE83F";
        public const string Home                         = "\uE840";
        public const string In_call                      = "\uE841";
        public const string Homemedia                    = "\uE842";
        public const string Info_fill                    = "\uE843";
        public const string List_view                    = "\uE844";
        public const string Info                         = "\uE845";
        public const string Input                        = "\uE846";
        public const string Mic_mute                     = "\uE847";
        public const string Lock_close                   = "\uE848";
        public const string Long_press                   = "\uE849";
        public const string Minus                        = "\uE84A";
        public const string Minus_fill                   = "\uE84B";
        public const string More_highlight               = "\uE84C";
        public const string MultiroomCheck               = "\uE84D";
        public const string Music                        = "\uE84E";
        public const string Notification                 = "\uE84F";
        public const string Mycollection                 = "\uE850";
        public const string More                         = "\uE851";
        public const string Own_voice                    = "\uE852";
        public const string Player_miniplayer_play       = "\uE853";
        public const string Mic                          = "\uE854";
        public const string Pin                          = "\uE855";
        public const string Player_favourite_filled      = "\uE856";
        public const string Player_next                  = "\uE857";
        public const string Player_favourite             = "\uE858";
        public const string Player_pause                 = "\uE859";
        public const string Player_play                  = "\uE85A";
        public const string Player_previous              = "\uE85B";
        public const string Player_shuffle               = "\uE85C";
        public const string Player_queue                 = "\uE85D";
        public const string Profile                      = "\uE85E";
        public const string Plus_fill                    = "\uE85F";
        public const string Plus                         = "\uE860";
        public const string Playing_animation            = "\uE861";
        public const string Player_miniplayer_next       = "\uE862";
        public const string Player_repeat                = "\uE863";
        public const string Radio                        = "\uE864";
        public const string Refresh                      = "\uE865";
        public const string Reloved_badge                = "\uE866";
        public const string Remote                       = "\uE867";
        public const string Remote_program               = "\uE868";
        public const string Remove                       = "\uE869";
        public const string Rotate                       = "\uE86A";
        public const string Scan                         = "\uE86B";
        public const string Screenshare                  = "\uE86C";
        public const string Search                       = "\uE86D";
        public const string Settings                     = "\uE86E";
        public const string Show                         = "\uE86F";
        public const string Single_tap                   = "\uE870";
        public const string Sourceairplay                = "\uE871";
        public const string Sourcebluetooth              = "\uE872";
        public const string Sourceboradio                = "\uE873";
        public const string Sourcegooglecast             = "\uE874";
        public const string Sourcelinein                 = "\uE875";
        public const string Sourceoptical                = "\uE876";
        public const string Sourcespotify                = "\uE877";
        public const string Sourcetidal                  = "\uE878";
        public const string Sourceusb                    = "\uE879";
        public const string Speakergroup_ez4             = "\uE87A";
        public const string Spinner                      = "\uE87B";
        public const string Standby                      = "\uE87C";
        public const string Standby_off                  = "\uE87D";
        public const string Standcontrol_left            = "\uE87E";
        public const string Standcontrol_right           = "\uE87F";
        public const string Standposition                = "\uE880";
        public const string Stop                         = "\uE881";
        public const string Succes                       = "\uE882";
        public const string Support                      = "\uE883";
        public const string Swipe                        = "\uE884";
        public const string Swipe_backward               = "\uE885";
        public const string Swipe_forward                = "\uE886";
        public const string Tap_hold                     = "\uE887";
        public const string Transparency                 = "\uE888";
        public const string Triple_tap                   = "\uE889";
        public const string Upload                       = "\uE88A";
        public const string Very_long_press              = "\uE88B";
        public const string Volume_high                  = "\uE88C";
        public const string Volume_low                   = "\uE88D";
        public const string Volume_medium                = "\uE88E";
        public const string Volume_mute                  = "\uE88F";
        public const string Widget                       = "\uE890";
        public const string Windguard_off                = "\uE891";
        public const string Windguard_on                 = "\uE892";
    }
}
