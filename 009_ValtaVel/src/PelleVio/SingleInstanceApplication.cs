/*
 * Windows Forms application host that runs as a single instance, since both constructors turn that
 * on. Run(Form) calls the overridable InitializeAppProperties hook first, then sets the main form
 * and starts with an empty argument list.
 */
using Microsoft.VisualBasic.ApplicationServices;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace PelleVio
{
    public class SingleInstanceApplication : Microsoft.VisualBasic.ApplicationServices.WindowsFormsApplicationBase
    {
        public SingleInstanceApplication(Microsoft.VisualBasic.ApplicationServices.AuthenticationMode mode)
          : base(mode)
        {
            IsSingleInstance = true;


        }
        public SingleInstanceApplication()
        {
            IsSingleInstance = true;
        }

        protected virtual void InitializeAppProperties()
        {
            
        }

        public virtual void Run(Form mainForm)
        {
            InitializeAppProperties();
            MainForm = mainForm;
            Run(new string[] { });
        }
    }
}
