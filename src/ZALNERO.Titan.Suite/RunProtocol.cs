/*
 * Steps a counter through a list of tab indexes on a three-second Windows Forms timer, and
 * separately pairs modules with tab indexes under a display name. RunProtocol.Run resets the
 * counter, advances it once straight away, then enables the timer; each tick advances it until it
 * equals the index count, then disables the timer.
 */
using System;
using System.Windows.Forms;
using ZALNERO.Titan.Suite;
using ZenveNo.UI;
using ZenveNo.ModuleControlInterface;

namespace ZALNERO.Titan.Suite
{
    class ProtocolWrapper
    {
        TabPanel tabPanel;
        IModule[] modules;
        int[] tabIndexes;
        string protocolName;

        public ProtocolWrapper(TabPanel tabPanel, IModule module, int tabIndex, string protocolName)

        {
            this.tabPanel = tabPanel;
            // Wraps the single module and index in one-element arrays, so both constructors leave
            // the same array fields.
            modules = new IModule[] { module };
            tabIndexes = new int[] { tabIndex };
            this.protocolName = protocolName;
        }

        public ProtocolWrapper(TabPanel tabPanel, IModule[] modules, int[] tabIndexes, string protocolName)

        {
            this.tabPanel = tabPanel;
            // Arrays are stored as given; nothing checks that modules and tabIndexes have equal
            // length.
            this.modules = modules;
            this.tabIndexes = tabIndexes;
            this.protocolName = protocolName;
        }

        public void Run()
        {
            
        }

        public override string ToString()
        {
            return protocolName;
        }
    }

    public class RunProtocol
    {
        TabPanel tabPanel;
        /// <summary>
        /// Counts steps taken, from 0 up to activeIndexes.Length.
        /// </summary>
        int status;
        int[] activeIndexes;

        System.Windows.Forms.Timer timer1;

        public RunProtocol(TabPanel tabPanel, int[] activeIndexes)
        {
            this.tabPanel = tabPanel;
            this.activeIndexes = activeIndexes;

            timer1 = new System.Windows.Forms.Timer();

            timer1.Enabled = false;
            timer1.Interval = 3000;
            timer1.Tick += new EventHandler(timer1_Tick);
        }

        public void Run()
        {
            status = 0;

            // Calling the handler directly takes the first step without waiting 3000 ms.
            timer1_Tick(null, null);

            timer1.Enabled = true;
        }

        void timer1_Tick(object sender, EventArgs e)
        {
            if (status == activeIndexes.Length)
            {
                timer1.Enabled = false;
                return;
            }

            status++;

            // With three indexes, status is 1 after Run, then 2 and 3 on ticks, and the timer
            // stops at 3.
            if(status == activeIndexes.Length)
            {
                timer1.Enabled = false;
            }
        }

        void RunProtocolForm_Load(object sender, EventArgs e)
        {

        }
    }   
}
