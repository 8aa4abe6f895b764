/*
 * Writes and removes one registry key through the registration context. The key's default value is
 * the tab name, and its WPFControls value holds "1" or "0" from the constructor flag.
 */
using System;


namespace Microsoft.VisualStudio.Shell
{
    /// <summary>
    /// Registers the assembly of the control that carries it with Visual Studio's toolbox, on the
    /// tab of the given name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public sealed class ProvideToolboxControlAttribute : RegistrationAttribute
    {
        private readonly string _name;
        private readonly bool _areWpfControls;

        public ProvideToolboxControlAttribute(string name, bool areWpfControls)
        {
            this._name = name;
            this._areWpfControls = areWpfControls;
        }

        public override void Register(RegistrationContext context)
        {
            using (var key = context.CreateKey(this.GetKeyName(context)))
            {
                key.SetValue(string.Empty, this._name);
                key.SetValue("WPFControls", this._areWpfControls ? "1" : "0");
            }
        }

        public override void Unregister(RegistrationContext context)
        {
            context.RemoveKey(this.GetKeyName(context));
        }

        private string GetKeyName(RegistrationContext context)
        {
            // The key is named after the component's assembly, not its class, so Register and
            // Unregister agree on it. Every control in one assembly that carries the attribute
            // writes the same key.
            return "ToolboxControlsInstaller\\" + context.ComponentType.Assembly.FullName;
        }
    }
}
