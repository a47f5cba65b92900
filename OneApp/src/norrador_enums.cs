namespace OneApp
{
    /// <summary>
    /// How a meter is reached. Serial is 0, the value Multi_Device tests for its split send and
    /// receive; config maps the Wi-Fi discovery types 2 and 3 to 2.
    /// </summary>
    public enum transport_type_class
    {
        transport_serial = 0,
        transport_network = 2
    }

    /// <summary>
    /// Discovery Type setting: 0 all USB meters, 1 the first USB meter, 2 every address in the
    /// Wi-Fi list, 3 the first address that answers.
    /// </summary>
    public enum discovery_type_class
    {
        discovery_single = 1,
        discovery_single_network = 3
    }

    /// <summary>Friendly Name Type setting: the port/address, or the name stored in the meter.</summary>
    public enum friendly_name_type_class
    {
        type_hardware = 0,
        type_friendly = 1
    }

    /// <summary>Display modes that tag a recorded value (same numbers as globals_class).</summary>
    public enum display_mode_class
    {
        mode_integrated = 1,
        mode_absorbance_min_rate = 2,
        mode_absorbance_max_rate = 3,
        mode_absorbance_peak = 5
    }

    /// <summary>Columns of the Wi-Fi address grid, in the designer's order.</summary>
    public enum col_class
    {
        col_network_address,
        col_udp_port,
        col_ping_results,
        col_fw_version_results,
        col_test_ip,
        col_delete
    }
}
