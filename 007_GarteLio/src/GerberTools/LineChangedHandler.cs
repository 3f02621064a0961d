namespace GerberTools;

/// <summary>
/// Listener that LineEditLayer.AddLineChanged and RemoveLineChanged take for changes of the edited line.
/// </summary>
internal delegate void LineChangedHandler(LineEditLayer sender);
