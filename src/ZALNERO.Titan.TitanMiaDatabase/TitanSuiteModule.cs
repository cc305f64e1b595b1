/*
 * Plugs the Titan suite into a threaded module host: CreateForm builds the main form and wraps it
 * in an adapter, and GetModule later hands out that adapter, so CreateForm must run first.
 */
using System.Drawing;
using ZenveNo.DatabaseInterface.Mts;
using ZenveNo.MiaDatabase;
using ZenveNo.MIA2.Shell;
using ZALNERO.Titan.MiaDatabase.Properties;

using ZALNERO.Titan.Suite.UI;
using TitanConfiguration;

namespace ZALNERO.Titan.TitanMiaDatabase
{
    public class TitanSuiteModule : ThreadedModule
    {
        private TitanMainForm titanMainForm;
        private ModuleAdapter module;

        protected override System.Windows.Forms.Form CreateForm()
        {
            titanMainForm = new TitanMainForm(new TitanConfiguration.TitanConfiguration(), new ModuleCreator(), new HardwareCreator());
            // The adapter wraps the same form instance that is returned below, so the host's
            // module and window stay paired.
            module = new ModuleAdapter(titanMainForm);
            return titanMainForm;
        }

        protected override IModule GetModule()
        {
            // This is null until CreateForm has run.
            return module;
        }

        public override bool ModuleEnabled
        {
            get { return true; }
        }
        public override string ModuleName
        {
            get { return "Titan Suite"; }
        }
        public override string HardwareName
        {
            get { return "Titan"; }
        }

        public override Bitmap Icon
        {
            get { return Resources.DbIcon; }
        }
    }
}
