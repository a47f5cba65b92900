namespace OneApp.Controls.Effects;

public delegate void TouchBOActionEventHandler(object sender, TouchBOEventArgs args);
