/*
 * Wraps a sub-presenter in a branded dialog. Initialize stores the sub-presenter and the texts.
 * Show fills the view model with a default unsuccessful result, the captions and three branding
 * images, then shows the sub-presenter. While the dialog runs, UpdateDialogResult and
 * HandleDialogCanAcceptChanged copy event values into the view model. Save lets the sub-presenter
 * save first and then copies the view model's result back into DialogResult. Calls must therefore
 * run in the order Initialize, Show, Save.
 */
namespace Melrotra.Dcml.TemplateChooser.Branding
{
    using System;
    using System.Drawing;
    using Appccelerate.Events;
    using Melrotra.Solutions.SolutionParts.Branding;
    
    public class BrandedDialogPresenter : IBrandedDialogPresenter
    {
        private readonly IBrandedDialogViewModel brandedDialogViewModel;

        /// <summary>
        /// Supplies the application branding whose image paths Show loads.
        /// </summary>
        private readonly DelayedSolutionContainer solutionContainer;

        private IPresenter subPresenter;

        private string solutionName;

        private string title;

        private string acceptButtonCaption;

        private string abortButtonCaption;

        public BrandedDialogPresenter(IBrandedDialogViewModel brandedDialogViewModel, DelayedSolutionContainer solutionContainer)
        {
            this.brandedDialogViewModel = brandedDialogViewModel;
            this.solutionContainer = solutionContainer;
        }

        /// <summary>
        /// An XML result string, set to the unsuccessful default in Show and replaced from the view
        /// model in Save.
        /// </summary>
        public string DialogResult { get; private set; }

        public void Initialize(IPresenter presenter, string solutionName, string title, string acceptButtonCaption, string abortButtonCaption)
        {
            this.subPresenter = presenter;
            this.solutionName = solutionName;
            this.title = title;
            this.acceptButtonCaption = acceptButtonCaption;
            this.abortButtonCaption = abortButtonCaption;
        }

        public void Show()
        {
            // Starts with Successful set to 0, so a dialog that never receives UpdateDialogResult
            // still reports an unsuccessful result for the named solution.
            this.DialogResult = string.Format("<?xml version=\"1.0\" encoding=\"ISO-8859-1\"?><Results><Successful>0</Successful><Solution>{0}</Solution></Results>", this.solutionName);

            this.brandedDialogViewModel.DialogResult = this.DialogResult;
            this.brandedDialogViewModel.Title = this.title;
            this.brandedDialogViewModel.AcceptButtonCaption = this.acceptButtonCaption;
            this.brandedDialogViewModel.AbortButtonCaption = this.abortButtonCaption;

            IApplicationBranding applicationBranding = this.solutionContainer.ApplicationBranding;
            this.brandedDialogViewModel.BrandingImageTop = this.LoadImageFromPath(applicationBranding.TopImagePath);
            this.brandedDialogViewModel.BrandingImageBottom = this.LoadImageFromPath(applicationBranding.BottomImagePath);
            this.brandedDialogViewModel.BrandingImageBackground = this.LoadImageFromPath(applicationBranding.BackgroundImagePath);

            this.subPresenter.Show();
        }

        public void Save()
        {
            // The result is read from the view model only after the sub-presenter has saved.
            this.subPresenter.Save();

            this.DialogResult = this.brandedDialogViewModel.DialogResult;
        }

        public void UpdateDialogResult(object sender, EventArgs<string> e)
        {
            this.brandedDialogViewModel.DialogResult = e.Value;
        }

        public void HandleDialogCanAcceptChanged(object sender, EventArgs<bool> e)
        {
            this.brandedDialogViewModel.AcceptButtonEnabled = e.Value;
        }

        private Image LoadImageFromPath(string filePath)
        {
            // Image.FromFile throws if the file is missing or is not a valid image, which stops
            // Show before the sub-presenter is shown.
            return Image.FromFile(filePath);
        }
    }
}
