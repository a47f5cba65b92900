using System;

namespace OneApp
{
    /// <summary>
    /// State shared by Home, its forms and core_class: the user's settings (saved by config), the
    /// display state (type, mode, min/max, integral, hold) and the flags forms use to signal Home's
    /// timer.
    /// </summary>
    public class globals_class
    {
        // Display types, in the order the Display Units button rotates through them (the chart
        // uses the same numbers).
        public const int CURRENT_TYPE = 0;
        public const int LIGHT_LEVEL_TYPE = 1;
        public const int TRANS_TYPE = 2;
        public const int OD_TYPE = 3;

        // Display modes; INSTANT_MODE must stay the lowest.
        public const int INSTANT_MODE = 0;
        public const int INTEGRATE_MODE = (int)display_mode_class.mode_integrated;
        public const int MIN_MODE = (int)display_mode_class.mode_absorbance_min_rate;
        public const int MAX_MODE = (int)display_mode_class.mode_absorbance_max_rate;
        public const int FW_PEAK_MODE = 4;
        public const int PEAK_MODE = (int)display_mode_class.mode_absorbance_peak;

        // Min-Max Mode setting
        public const int MIN_MAX_TYPE = 0;
        public const int PEAK_TYPE = 1;

        // Integrate Mode setting
        public const int PER_SEC_INTEGRATE = 0;
        public const int FLASH_INTEGRATE = 1;

        // Recording Mode setting
        public const int SUMMARY_RECORDING = 0;
        public const int ALL_RECORDING = 1;

        public const string CURRENT_LABEL_TEXT = "Current (Amps)";
        public const string LIGHT_LEVEL_LABEL_TEXT = "Light Level";
        public const string TRANS_LABEL_TEXT = "% Transmission";
        public const string OD_LABEL_TEXT = "Optical Density";
        public const string MIN_MAX_LABEL_TEXT = "Min/Max";
        public const string MIN_MODE_LABEL_TEXT = "Min";
        public const string MAX_MODE_LABEL_TEXT = "Max";
        public const string FW_PEAK_MODE_LABEL_TEXT = "Peak";
        public const string RECORD_LABEL_TEXT = "Record";
        public const string STOP_RECORD_LABEL_TEXT = "Stop";

        // saved settings
        int sig_figs;
        int display_type;
        int sample_time_ms;
        int feedback_res_number;
        int factor_index;
        int record_interval_secs;
        bool five_volt_bias_on;
        int chart_type_index;
        int chart_datapoint_ms;
        bool use_scientific_notation;
        int min_max_mode;
        int integrate_mode;
        int friendly_name_type;
        int discovery_type;
        int transport_type;
        int recording_mode;
        int udp_retries;
        int home_screen_index;
        int light_stack_mode_index;
        double light_stack_target_level;
        double light_stack_warning_level;
        double light_stack_error_level;
        string y_axis_label_light_level;
        bool y_axis_scale_manual;
        double y_axis_minimum;
        double y_axis_maximum;

        // display state
        int display_mode;
        bool display_hold;
        double display_value;
        string last_display_string = "";
        double last_display_value;
        double integral;
        double min_value = Double.PositiveInfinity;
        double max_value;
        bool ignore_click;
        bool comm_error;
        bool flash_integrate_active;
        long last_user_activity_timestamp;

        // recording
        bool recording;
        bool in_recording_app;
        string recording_file_name;
        long last_record_timestamp;
        double file_dp_min;
        double file_dp_max;
        double file_dp_sum;
        int file_dp_count;

        // chart
        bool chart_active;
        bool reset_chart;
        bool reset_chart_integral;
        long last_chart_timestamp;
        bool y_axis_changed;

        // active device and calibration factor
        string active_device_friendly_name = "";
        string factor_description = "N/A";
        string factor_sensitivity = "N/A";
        string factor_units = "N/A";
        bool cal_factor_super_user;

        // form signals and placement
        bool been_to_settings;
        bool back_from_cal_factors;
        bool rescan_devices;
        bool update_info;
        bool cli_open;
        int home_top;
        int home_left;
        int home_width;
        int settings_top;
        int settings_left;

        string app_ver_string = "";
        string home_directory = "";

        public int get_sig_figs() { return sig_figs; }
        public void set_sig_figs(int value) { sig_figs = value; }
        public void increase_sig_figs() { if (sig_figs < 3) { sig_figs++; } }
        public void decrease_sig_figs() { if (sig_figs > 0) { sig_figs--; } }

        public int get_display_type() { return display_type; }
        public void set_display_type(int value) { display_type = value; }
        public void rotate_display_type() { display_type = (display_type + 1) % 4; }

        /// <summary>The label for the current display type.</summary>
        public string get_display_label_text()
        {
            switch (display_type)
            {
                case LIGHT_LEVEL_TYPE: return LIGHT_LEVEL_LABEL_TEXT;
                case TRANS_TYPE: return TRANS_LABEL_TEXT;
                case OD_TYPE: return OD_LABEL_TEXT;
                default: return CURRENT_LABEL_TEXT;
            }
        }

        public int get_sample_time_ms() { return sample_time_ms; }
        public void set_sample_time_ms(int value) { sample_time_ms = value; }
        public int get_feedback_res_number() { return feedback_res_number; }
        public void set_feedback_res_number(int value) { feedback_res_number = value; }
        public int get_factor_index() { return factor_index; }
        public void set_factor_index(int value) { factor_index = value; }
        public int get_record_interval_secs() { return record_interval_secs; }
        public void set_record_interval_secs(int value) { record_interval_secs = value; }
        public bool get_five_volt_bias_on() { return five_volt_bias_on; }
        public void set_five_volt_bias_on(bool value) { five_volt_bias_on = value; }
        public int get_chart_type_index() { return chart_type_index; }
        public void set_chart_type_index(int value) { chart_type_index = value; }
        public int get_chart_datapoint_ms() { return chart_datapoint_ms; }
        public void set_chart_datapoint_ms(int value) { chart_datapoint_ms = value; }
        public bool get_use_scientific_notation() { return use_scientific_notation; }
        public void set_use_scientific_notation(bool value) { use_scientific_notation = value; }
        public int get_min_max_mode() { return min_max_mode; }
        public void set_min_max_mode(int value) { min_max_mode = value; }
        public int get_integrate_mode() { return integrate_mode; }
        public void set_integrate_mode(int value) { integrate_mode = value; }
        public int get_friendly_name_type() { return friendly_name_type; }
        public void set_friendly_name_type(int value) { friendly_name_type = value; }
        public int get_discovery_type() { return discovery_type; }
        public void set_discovery_type(int value) { discovery_type = value; }
        public int get_transport_type() { return transport_type; }
        public void set_transport_type(int value) { transport_type = value; }
        public int get_recording_mode() { return recording_mode; }
        public void set_recording_mode(int value) { recording_mode = value; }
        public int get_udp_retries() { return udp_retries; }
        public void set_udp_retries(int value) { udp_retries = value; }
        public void set_home_screen_index(int value) { home_screen_index = value; }
        public void set_light_stack_mode_index(int value) { light_stack_mode_index = value; }
        public void set_light_stack_target_level(double value) { light_stack_target_level = value; }
        public void set_light_stack_warning_level(double value) { light_stack_warning_level = value; }
        public void set_light_stack_error_level(double value) { light_stack_error_level = value; }
        public string get_y_axis_label_light_level() { return y_axis_label_light_level; }
        public void set_y_axis_label_light_level(string value) { y_axis_label_light_level = value; }
        public bool get_y_axis_scale_manual() { return y_axis_scale_manual; }
        public void set_y_axis_scale_manual(bool value) { y_axis_scale_manual = value; }
        public double get_y_axis_minimum() { return y_axis_minimum; }
        public void set_y_axis_minimum(double value) { y_axis_minimum = value; }
        public double get_y_axis_maximum() { return y_axis_maximum; }
        public void set_y_axis_maximum(double value) { y_axis_maximum = value; }

        public int get_display_mode() { return display_mode; }
        public void set_display_mode(int value) { display_mode = value; }
        public bool get_display_hold() { return display_hold; }
        public void set_display_hold(bool value) { display_hold = value; }
        public void set_display_value(double value) { display_value = value; }
        public string get_last_display_string() { return last_display_string; }
        public void set_last_display_string(string value) { last_display_string = value; }
        public double get_last_display_value() { return last_display_value; }
        public void set_last_display_value(double value) { last_display_value = value; }
        public double get_integral() { return integral; }
        public void set_integral(double value) { integral = value; }
        public void increment_integral(double value) { integral += value; }
        public double get_min_value() { return min_value; }
        public void set_min_value(double value) { min_value = value; }
        public void check_for_min(double value) { if (value < min_value) { min_value = value; } }
        public double get_max_value() { return max_value; }
        public void set_max_value(double value) { max_value = value; }
        public void check_for_max(double value) { if (value > max_value) { max_value = value; } }
        public bool get_ignore_click() { return ignore_click; }
        public bool get_comm_error() { return comm_error; }
        public void set_comm_error(bool value) { comm_error = value; }
        public void set_flash_integrate_active(bool value) { flash_integrate_active = value; }
        public void set_last_user_activity_timestamp(long value) { last_user_activity_timestamp = value; }

        public bool get_recording() { return recording; }
        public void set_recording(bool value) { recording = value; }
        public void set_in_recording_app(bool value) { in_recording_app = value; }
        public string get_recording_file_name() { return recording_file_name; }
        public void set_recording_file_name(string value) { recording_file_name = value; }
        public long get_last_record_timestamp() { return last_record_timestamp; }
        public void set_last_record_timestamp(long value) { last_record_timestamp = value; }

        /// <summary>Folds the last displayed value into the summary row being collected.</summary>
        public void update_file_data()
        {
            if (file_dp_count == 0 || last_display_value < file_dp_min) { file_dp_min = last_display_value; }
            if (file_dp_count == 0 || last_display_value > file_dp_max) { file_dp_max = last_display_value; }
            file_dp_sum += last_display_value;
            file_dp_count++;
        }

        public void clear_file_data()
        {
            file_dp_min = 0;
            file_dp_max = 0;
            file_dp_sum = 0;
            file_dp_count = 0;
        }

        public double get_file_dp_min() { return file_dp_min; }
        public double get_file_dp_max() { return file_dp_max; }
        public double get_file_dp_avg() { return file_dp_count == 0 ? 0 : file_dp_sum / file_dp_count; }

        public bool get_chart_active() { return chart_active; }
        public void set_chart_active(bool value) { chart_active = value; }
        public bool get_reset_chart() { return reset_chart; }
        public void set_reset_chart(bool value) { reset_chart = value; }
        public bool get_reset_chart_integral() { return reset_chart_integral; }
        public void set_reset_chart_integral(bool value) { reset_chart_integral = value; }
        public long get_last_chart_timestamp() { return last_chart_timestamp; }
        public void set_last_chart_timestamp(long value) { last_chart_timestamp = value; }
        public bool get_y_axis_changed() { return y_axis_changed; }
        public void set_y_axis_changed(bool value) { y_axis_changed = value; }

        /// <summary>The chart keeps its own series; this makes it start them over.</summary>
        public void clear_chart_data()
        {
            last_chart_timestamp = 0;
            reset_chart = true;
            reset_chart_integral = true;
        }

        public string get_active_device_friendly_name() { return active_device_friendly_name; }
        public void set_active_device_friendly_name(string value) { active_device_friendly_name = value; }
        public string get_factor_description() { return factor_description; }
        public void set_factor_description(string value) { factor_description = value; }
        public string get_factor_sensitivity() { return factor_sensitivity; }
        public void set_factor_sensitivity(string value) { factor_sensitivity = value; }
        public string get_factor_units() { return factor_units; }
        public void set_factor_units(string value) { factor_units = value; }
        public bool get_cal_factor_super_user() { return cal_factor_super_user; }
        public void set_cal_factor_super_user(bool value) { cal_factor_super_user = value; }

        public bool get_been_to_settings() { return been_to_settings; }
        public void set_been_to_settings(bool value) { been_to_settings = value; }
        public bool get_back_from_cal_factors() { return back_from_cal_factors; }
        public void set_back_from_cal_factors(bool value) { back_from_cal_factors = value; }
        public bool get_rescan_devices() { return rescan_devices; }
        public void set_rescan_devices(bool value) { rescan_devices = value; }
        public bool get_update_info() { return update_info; }
        public void set_update_info(bool value) { update_info = value; }
        public void set_cli_open(bool value) { cli_open = value; }
        public int get_home_top() { return home_top; }
        public void set_home_top(int value) { home_top = value; }
        public int get_home_left() { return home_left; }
        public void set_home_left(int value) { home_left = value; }
        public int get_home_width() { return home_width; }
        public void set_home_width(int value) { home_width = value; }
        public int get_settings_top() { return settings_top; }
        public void set_settings_top(int value) { settings_top = value; }
        public int get_settings_left() { return settings_left; }
        public void set_settings_left(int value) { settings_left = value; }

        public string get_app_ver_string() { return app_ver_string; }
        public void set_app_ver_string(string value) { app_ver_string = value; }
        public string get_home_directory() { return home_directory; }
        public void set_home_directory(string value) { home_directory = value; }
    }
}
