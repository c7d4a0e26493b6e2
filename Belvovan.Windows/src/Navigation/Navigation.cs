using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Text;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;

namespace Belvovan.Windows.Navigation
{
    /// <summary>Navigation event arguments.</summary>
    public class NavigationCancelEventArgs : System.ComponentModel.CancelEventArgs
    {
        ///<summary>Gets the path that the navigator is to follow.</summary>
        public NavigationPath NavigationPath { get; private set; }

        /// <summary>Default parameterless constructor.</summary>
        public NavigationCancelEventArgs()
        {
        }

        /// <summary>Constructs an instance with the <see cref="NavigationPath">NavigationPath</see> that the navigator is to follow.</summary>
        public NavigationCancelEventArgs(NavigationPath navigationPath)
        {
            // The parameterless constructor leaves NavigationPath null. That is the form
            // CanNavigate sends to Requested handlers.
            NavigationPath = navigationPath;
        }
    }

    /// <summary>
    ///     Simple class that represents a navigation to a desired path. The path must be formatted as follows:
    ///     <quote>
    ///         &lt;path name&gt;?<br />
    ///         [&lt;parameter name1&gt;]=[&lt;value1&gt;]&<br />
    ///         [&lt;parameter name2&gt;]=[&lt;value2&gt;]&<br />
    ///         [&lt;parameter name3&gt;]=[&lt;value3&gt;]&<br />
    ///         ...<br />
    ///         [&lt;parameter nameN&gt;]=[&lt;valueN&gt;]
    ///     </quote>
    /// </summary>
    public class NavigationInstruction
    {
        /// <summary>
        /// NameValueCollection keys ignore case, and adding a key twice joins the values with
        /// commas.
        /// </summary>
        private readonly NameValueCollection _parameters = new NameValueCollection();

        /// <summary>Gets (or sets) the name of the instruction, e.g. 'Person', 'Address', etc.</summary>
        public string Name { get; set; }

        /// <summary>Gets or sets (or sets) the value of a simple variable represented in the instruction, e.g. using 'person/address[id='1']' the variable 'id' and value '1' would be created.</summary>
        /// <param name="key">Name of the variable.</param>
        /// <returns>Value of the variable.</returns>
        public string this[string key]
        {
            get {
                return _parameters[key];
            }

            set
            {
                _parameters[key] = value;
            }
        }

        /// <summary>Creates an instance with the supplied path instruction.</summary>
        /// <param name="path">Path instruction.</param>
        public NavigationInstruction(string path)
        {
            // "address[id=1&type=home]" gives the Name "address" and the parameters id=1 and
            // type=home.
            path = path.Trim();

            int pathPos = path.IndexOf('[');
            if (pathPos == -1)
            {
                Name = path;
                return;
            }

            Name = path.Substring(0, pathPos).Trim();
            // Trim removes every bracket from both ends, so nested or repeated brackets are not
            // kept.
            path = path.Substring(pathPos).Trim('[', ']');

            foreach (string[] parameter in path.Split('&').Select(e => e.Split('=')).Where(e => e.Length > 1))
            {
                // A parameter with no '=' has only one part and is skipped. A leading '?' is
                // dropped from the key.
                _parameters.Add(parameter[0].Trim('?', ' '), parameter[1].Trim());
            }
        }

        /// <summary>Returns a boolean indicating whether the command instruction has a parameter with the specified name.</summary>
        /// <param name="key">Name of the parameter.</param>
        /// <returns>A boolean indicating whether the command instruction has a parameter with the specified name.</returns>
        public bool HasParameter(string key)
        {
            return _parameters[key] != null;
        }

        /// <summary>Returns a boolean indicating whether the command instruction has parameters.</summary>
        /// <returns>A boolean indicating whether the command instruction has parameters.</returns>
        public bool HasParameters()
        {
            return _parameters.HasKeys();
        }

        /// <summary>Returns a string that represents the navigation instruction.</summary>
        /// <returns>A string that represents the navigation instruction.</returns>
        public override string ToString()
        {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append(this.Name);
            if (_parameters.HasKeys())
            {
                stringBuilder.Append("[");
                bool isFirstParameter = true;
                string[] allKeys = _parameters.AllKeys;
                foreach (string key in allKeys)
                {
                    if (isFirstParameter)
                    {
                        isFirstParameter = false;
                    }
                    else
                    {
                        stringBuilder.Append("&");
                    }

                    // The format is the inverse of the constructor, apart from whitespace that the
                    // constructor trimmed.
                    stringBuilder.AppendFormat("{0}={1}", key, this._parameters[key]);
                }

                stringBuilder.Append("]");
            }

            return stringBuilder.ToString();
        }
    }

    /// <summary>Generic UI navigation service.</summary>
    public class Navigator
    {
        /// <summary>
        /// Runs on the dispatcher after Navigate returns. Cancellation is only possible in
        /// Requested.
        /// </summary>
        private void OnNavigate(string pathString)
        {
            NavigationPath path = new NavigationPath(pathString);

            if (this.Requested != null)
            {
                NavigationCancelEventArgs args = new NavigationCancelEventArgs(path);
                this.Requested(this, args);

                if (args.Cancel)
                {
                    if (this.Prevented != null)
                    {
                        // A prevented navigation does not update _previousPath, so the next event
                        // still reports the last completed path.
                        this.Prevented(this, new NavigationEventArgs(this, path));
                    }

                    return;
                }
            }

            NavigationEventArgs eventArgs = new NavigationEventArgs(this, path, _previousPath);

            if (this.PreviewAllowed != null)
            {
                this.PreviewAllowed.Invoke(this, eventArgs);
            }

            if (this.Allowed != null)
            {
                this.Allowed.Invoke(this, eventArgs);
            }

            if (this.Completed != null)
            {
                this.Completed.Invoke(this, eventArgs);
            }

            // Recorded after every handler has run, so the handlers see the path from before this
            // navigation as the previous one.
            _previousPath = path;
        }

        /// <summary>Event raised before navigation to a new location (can be used to cancel the navigation).</summary>
        public event NavigationRequestedEventHandler Requested;

        /// <summary>Event raised after Requested when a navigation is prevented.</summary>
        public event NavigationEventHandler Prevented;

        /// <summary>Event raised after Requested and before Allowed when a navigation is allowed.</summary>
        public event NavigationEventHandler PreviewAllowed;

        /// <summary>Event raised after PreviewAllowed when a navigation is allowed.</summary>
        public event NavigationEventHandler Allowed;

        /// <summary>Event raised after allowed providing a final stage of notification / instrumentation.</summary>
        public event NavigationEventHandler Completed;

        private System.Windows.Controls.Primitives.Selector _listBox;
        private object _listBoxPreviouslySelectedItem;
        private System.Windows.Controls.SelectionChangedEventHandler _listBoxSelectionChangedEventHandler;

        /// <summary>Requests that the navigator navigates to the (<see cref="NavigationPath">NavigationPath</see>).</summary>
        /// <param name="dispatcher">the (<see cref="System.Windows.Threading.Dispatcher">Dispatcher</see>) to use for navigation.</param>
        /// <param name="pathString">the (<see cref="NavigationPath">NavigationPath</see>) to use.</param>
        /// <param name="listBoxSelectionChangedEventArgs">the (<see cref="System.Windows.Controls.SelectionChangedEventArgs">SelectionChangedEventArgs</see>) to use.</param>
        /// <param name="listBoxSelectionChangedEventHandler">the (<see cref="System.Windows.Controls.SelectionChangedEventHandler">SelectionChangedEventHandler</see>) to use.</param>
        public void Navigate(Dispatcher dispatcher, string pathString, SelectionChangedEventArgs listBoxSelectionChangedEventArgs = null, SelectionChangedEventHandler listBoxSelectionChangedEventHandler = null)
        {
            if (string.IsNullOrEmpty(pathString))
            {
                return;
            }

            // Removed first so the handler is never attached twice across repeated calls.
            Prevented -= Navigator_ListBox_NavigationPrevented;

            // The selection can be restored only if a ListBox lost an item. The first removed item
            // is the one put back.
            if ((listBoxSelectionChangedEventArgs != null) && (listBoxSelectionChangedEventArgs.Source != null) && (listBoxSelectionChangedEventArgs.Source is ListBox) && (listBoxSelectionChangedEventArgs.RemovedItems.Count > 0))
            {
                _listBox = (Selector)listBoxSelectionChangedEventArgs.Source;
                _listBoxPreviouslySelectedItem = listBoxSelectionChangedEventArgs.RemovedItems[0];
                if (listBoxSelectionChangedEventHandler != null)
                {
                    // A null handler keeps the one stored by an earlier call.
                    _listBoxSelectionChangedEventHandler = listBoxSelectionChangedEventHandler;
                }

                Prevented += Navigator_ListBox_NavigationPrevented;
            }
            else
            {
                _listBox = null;
                _listBoxPreviouslySelectedItem = null;
                _listBoxSelectionChangedEventHandler = null;
            }

            // Background priority lets the current selection change and input handling finish
            // before navigation runs.
            dispatcher.BeginInvoke(new Action(() => OnNavigate(pathString)), DispatcherPriority.Background);
        }

        /// <summary>Attempts to see if the navigator can navigate to a given location.</summary>
        /// <returns>a value indicating whether the navigator can navigate.</returns>
        public bool CanNavigate()
        {
            // Requested handlers receive arguments with no path here, so they must not rely on
            // NavigationPath being set.
            if (this.Requested != null)
            {
                NavigationCancelEventArgs args = new NavigationCancelEventArgs();
                this.Requested(this, args);

                if (args.Cancel)
                {
                    return false;
                }
            }

            return true;
        }

        private void Navigator_ListBox_NavigationPrevented(object sender, NavigationEventArgs args)
        {
            // The handler is detached while the old item is restored, so that restoring the
            // selection does not start a new navigation.
            if (_listBoxSelectionChangedEventHandler != null)
            {
                _listBox.SelectionChanged -= _listBoxSelectionChangedEventHandler;
            }

            _listBox.SelectedItem = _listBoxPreviouslySelectedItem;
            if (_listBoxSelectionChangedEventHandler != null)
            {
                _listBox.SelectionChanged += _listBoxSelectionChangedEventHandler;
            }
        }

        private NavigationPath _previousPath;
    }

    /// <summary>General navigation event arguments.</summary>
    public class NavigationEventArgs : EventArgs
    {
        /// <summary>Gets the associated <see cref="Navigator">Navigator</see>.</summary>
        public Navigator Navigator { get; private set; }

        /// <summary>Gets the path that was or was supposed to be navigated.</summary>
        public NavigationPath NavigationPath { get; private set; }

        /// <summary>Gets the path that was previously navigated.</summary>
        public NavigationPath PreviousNavigationPath { get; private set; }

        /// <summary>Constructs an instance with the navigator and path.</summary>
        public NavigationEventArgs(Navigator navigator, NavigationPath navigationPath) : this(navigator, navigationPath, null)
        {
        }

        /// <summary>Constructs an instance with the navigator, path, and previous path that was navigated.</summary>
        public NavigationEventArgs(Navigator navigator, NavigationPath navigationPath, NavigationPath previousNavigationPath)
        {
            this.Navigator = navigator;
            this.NavigationPath = navigationPath;
            PreviousNavigationPath = previousNavigationPath;
        }
    }

    /// <summary>
    ///     Represents a UI navigation path. The path instructions must conform with the rules provided by
    ///     <see cref="NavigationInstruction">NavigationInstruction</see>.
    /// </summary>
    public class NavigationPath
    {
        private NavigationPath()
        {
        }

        /// <summary>Constructs an instance with the supplied path.</summary>
        /// <param name="path">UI navigation path e.g. person/address[id='1'].</param>
        public NavigationPath(string path)
        {
            Instructions = new List<NavigationInstruction>();

            // Leading and trailing slashes and spaces are dropped, and empty segments are skipped,
            // so "/person//address/" gives two instructions.
            foreach (string instruction in path.Trim(' ', '/').Split('/').Where(e => e.Length > 0))
            {
                Instructions.Add(new NavigationInstruction(instruction));
            }
        }

        /// <summary>
        /// Gets or sets the collection of <see cref="NavigationInstruction">NavigationInstruction</see>(s) that make up the
        /// Path.
        /// </summary>
        public List<NavigationInstruction> Instructions { get; set; }

        /// <summary>Gets a <see cref="NavigationPath">NavigationPath</see> minus the first NavigationInstruction.</summary>
        /// <returns>a (<see cref="NavigationPath">NavigationPath</see>).</returns>
        public NavigationPath GetSubPath()
        {
            // A path of zero or one instruction gives an empty path rather than null.
            return new NavigationPath()
            {Instructions = Instructions.Count > 1 ? Instructions.Skip(1).ToList() : new List<NavigationInstruction>()};
        }

        /// <summary>Gets a value indicating whether the path instructions are not empty.</summary>
        /// <returns>a value indicating whether the path instructions are not empty.</returns>
        public bool HasInstructions()
        {
            return Instructions.Any();
        }

        /// <summary>Returns a string that represents the UI navigation path.</summary>
        /// <returns>A string that represents the UI navigation path.</returns>
        public override string ToString()
        {
            StringBuilder stringBuilder = new StringBuilder();
            bool isFirstInstruction = true;

            foreach (NavigationInstruction instruction in Instructions)
            {
                if (isFirstInstruction)
                {
                    isFirstInstruction = false;
                }
                else
                {
                    stringBuilder.Append("/");
                }

                stringBuilder.Append(instruction.ToString());
            }

            return stringBuilder.ToString();
        }
    }
}
