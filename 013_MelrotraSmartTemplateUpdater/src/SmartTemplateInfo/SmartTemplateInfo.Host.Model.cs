/*
 * Holds the currently selected SmartTemplateModel and raises Changed after each switch so the info
 * view model can pick it up.
 */
using System;

namespace Melrotra.SmartTemplateUpdater.SmartTemplateInfo
{
    using SmartTemplates;

    public class SmartTemplateInfoHostModel
    {
        public SmartTemplateInfoHostModel()
        {
            SmartTemplateModel = new SmartTemplateModel();
        }

        public virtual SmartTemplateModel SmartTemplateModel { get; private set; }

        public virtual event EventHandler Changed = delegate { };

        public virtual void Get(SmartTemplateModel smartTemplateModel, bool changeSelected = true)
        {
            if (changeSelected)
            {
                // Clears the previous template's selection. Setting false raises no Changed on
                // that template, and the initial empty model gives this step something to clear on
                // the first call.
                SmartTemplateModel.IsSelected = false;
            }

            SmartTemplateModel = smartTemplateModel;

            Changed.Invoke(this, EventArgs.Empty);
        }
    }
}
