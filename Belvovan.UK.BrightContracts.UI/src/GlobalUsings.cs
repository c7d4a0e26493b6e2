// The screens import both System.Windows and Belvovan.UK.BrightContracts.Controls, where each holds
// a Window; a plain "Window" in them is the framework's (Window.GetWindow), the base class is named in full.
global using Window = System.Windows.Window;
