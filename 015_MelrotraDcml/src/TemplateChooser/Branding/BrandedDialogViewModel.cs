/*
 * Holds the bindable state of the branded dialog: its title, the button captions, the accept
 * button's enabled flag, the XML result string and three branding images. Each text and flag
 * setter stores its value and raises PropertyChanged with a cached event-args instance, so bound
 * controls refresh. The images are plain auto-properties that raise no notification, so a change
 * made after binding will not reach the view.
 */
namespace Melrotra.Dcml.TemplateChooser.Branding
{
    using System.ComponentModel;
    using System.Drawing;

    public class BrandedDialogViewModel : NotifyPropertyChangedImplementation, IBrandedDialogViewModel
    {        
        /// <summary>
        /// These are shared instances, created once and reused on each change of the matching
        /// property.
        /// </summary>
        private static readonly PropertyChangedEventArgs DialogResultChanged = CreatePropertyChangedEventArgs<BrandedDialogViewModel>(brandedDialogViewModel => brandedDialogViewModel.DialogResult);
        
        private static readonly PropertyChangedEventArgs TitleChanged = CreatePropertyChangedEventArgs<BrandedDialogViewModel>(brandedDialogViewModel => brandedDialogViewModel.Title);
        
        private static readonly PropertyChangedEventArgs AcceptButtonCaptionChanged = CreatePropertyChangedEventArgs<BrandedDialogViewModel>(brandedDialogViewModel => brandedDialogViewModel.AcceptButtonCaption);

        private static readonly PropertyChangedEventArgs AbortButtonCaptionChanged = CreatePropertyChangedEventArgs<BrandedDialogViewModel>(brandedDialogViewModel => brandedDialogViewModel.AbortButtonCaption);

        private static readonly PropertyChangedEventArgs AcceptButtonEnabledChanged = CreatePropertyChangedEventArgs<BrandedDialogViewModel>(brandedDialogViewModel => brandedDialogViewModel.AcceptButtonEnabled);                           

        private string dialogResult;

        private string title;

        private string acceptButtonCaption;

        private string abortButtonCaption;
        
        private bool acceptButtonEnabled;
        
        public string Title
        {
            get
            {
                return this.title;
            }

            set
            {
                // Notifies even when the new value equals the old one, because the setter makes no
                // equality check.
                this.title = value;
                this.OnPropertyChanged(TitleChanged);
            }
        }
        
        public string AcceptButtonCaption
        {
            get
            {
                return this.acceptButtonCaption;
            }

            set
            {
                this.acceptButtonCaption = value;
                this.OnPropertyChanged(AcceptButtonCaptionChanged);
            }
        }

        public string AbortButtonCaption
        {
            get
            {
                return this.abortButtonCaption;
            }

            set
            {
                this.abortButtonCaption = value;
                this.OnPropertyChanged(AbortButtonCaptionChanged);
            }
        }
        
        public bool AcceptButtonEnabled
        {
            get
            {
                return this.acceptButtonEnabled;
            }

            set
            {
                // Drives whether the accept button is enabled; the presenter sets it from
                // can-accept events.
                this.acceptButtonEnabled = value;
                this.OnPropertyChanged(AcceptButtonEnabledChanged);
            }
        }
        
        public string DialogResult
        {
            get
            {
                return this.dialogResult;
            }

            set
            {
                // The presenter writes the default result here in Show and reads it back in Save,
                // so this property carries the final result.
                this.dialogResult = value;
                this.OnPropertyChanged(DialogResultChanged);
            }
        }
        
        /// <summary>
        /// The presenter loads this from the branding's top image path.
        /// </summary>
        public Image BrandingImageTop { get; set; }
        
        public Image BrandingImageBackground { get; set; }
        
        public Image BrandingImageBottom { get; set; }
    }
}
