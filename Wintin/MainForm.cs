/*
 * Starts the application by initializing the add-in service subsystem, running each autostart
 * command, and building the command and explorer tree nodes. It then gets the WorkBench from the
 * service registry and runs it as the main window. If start-up fails, it shows a message and exits
 * before any window is created.
 */
using ICSharpCode.Core.Services;
using ScriptEngine;
using System;
using System.Windows.Forms;

namespace Wintin
{
    public class MainForm
    {
        public MainForm()
        {
        }

        [STAThread]
        private static void Main()
        {
            try
            {
                //create subsystem, execute autostart add-ins and create commands	
                ICSharpCode.Core.Services.ServiceManager.Services.InitializeServicesSubsystem("/Workspace/Services");
                // Each child item of the autostart node is cast to ICommand and run with null
                // arguments; an item of another type throws an exception that the general catch
                // below reports.
                System.Collections.ArrayList autoStartItems = ICSharpCode.Core.AddIns.AddInTreeSingleton.AddInTree.GetTreeNode(@"/Workspace/Autostart").BuildChildItems(null);
                for (int i = 0; i < autoStartItems.Count; ++i)
                {
                    ((ICSharpCode.Core.AddIns.Codons.ICommand)autoStartItems[i]).Run(null, null);
                }
            }
            catch (System.Xml.XmlException ex)
            {
                MessageBox.Show("Could not load XML: \n" + ex.Message);
                return;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Loading error, please reinstall: \n" + ex.ToString());
                return;
            }

            // These nodes are built outside the try, so a failure here is not turned into a
            // message box.
            ICSharpCode.Core.AddIns.AddInTreeSingleton.AddInTree.GetTreeNode(@"/Workspace/Commands").BuildChildItems(null);
            ICSharpCode.Core.AddIns.AddInTreeSingleton.AddInTree.GetTreeNode(@"/Workspace/Explorer").BuildChildItems(null);

            WorkBench window = ((WorkBench)ICSharpCode.Core.Services.ServiceManager.Services.GetService(typeof(WorkBench)));
            window.InitialDisplay();
            window.Show();
            window.SetFocusToInput();
            // Application.Run blocks until this window closes.
            Application.Run(window);

        }
    }  
}
