namespace OneApp.Controls.Effects;

public delegate void TouchActionEventHandler(object sender, TouchUpDownEventArgs args);
