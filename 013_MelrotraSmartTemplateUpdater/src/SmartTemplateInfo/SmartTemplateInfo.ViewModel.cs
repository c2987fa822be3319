/*
 * Mirrors the info host model's current SmartTemplateModel into a bindable property, refreshing it
 * and notifying the view on every host Changed event.
 */
using Caliburn.Micro;

namespace Melrotra.SmartTemplateUpdater.SmartTemplateInfo
{
    using SmartTemplates;

    public class SmartTemplateInfoViewModel : PropertyChangedBase
    {
        private readonly SmartTemplateInfoHostModel smartTemplateInfoHostModel;

        public SmartTemplateInfoViewModel(SmartTemplateInfoHostModel smartTemplateInfoHostModel)
        {
            this.smartTemplateInfoHostModel = smartTemplateInfoHostModel;

            this.smartTemplateInfoHostModel.Changed += (sender, args) =>
            {
                SmartTemplateModel = this.smartTemplateInfoHostModel.SmartTemplateModel;
                this.NotifyOfPropertyChange(() => SmartTemplateModel);
            };
        }

        /// <summary>
        /// The public setter lets the view replace the value, but the host's next Changed
        /// overwrites it.
        /// </summary>
        public virtual SmartTemplateModel SmartTemplateModel { get; set; }
    }
}
