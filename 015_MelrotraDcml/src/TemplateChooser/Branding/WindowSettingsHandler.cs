/*
 * Persists each window's size, position and state, plus per-control settings, as XML in one
 * application setting string, grouped by dialog id. Every public call reparses the whole string
 * and finds the Dialog element whose Id matches. Write calls add that element if it is missing and
 * then serialize the entire document back, so the stored string is the only shared state. Loading
 * changes a window only when an entry exists. Child controls take part only if they implement
 * IUiElementSavableSettings and are found by walking the window's visual tree.
 */
namespace Melrotra.Dcml.TemplateChooser.Branding
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Xml.Linq;
    
    public class WindowSettingsHandler : IWindowSettingsHandler
    {
        /// <summary>
        /// Name of the root element created when no settings exist yet; lookups use whatever root
        /// the stored string has.
        /// </summary>
        private const string DialogsElementName = "Dialogs";

        private const string DialogElementName = "Dialog";

        private const string IdAttributeName = "Id";

        private const string WidthElementName = "Width";

        private const string HeightElementName = "Height";

        private const string TopElementName = "Top";

        private const string LeftElementName = "Left";

        private const string WindowStateElementName = "WindowState";

        private const string UserControlsElementName = "UserControls";

        private const string UserControlElementName = "UserControl";

        private readonly IApplicationSettingsWrapper applicationSettingsWrapper;

        public WindowSettingsHandler(IApplicationSettingsWrapper applicationSettingsWrapper)
        {
            this.applicationSettingsWrapper = applicationSettingsWrapper;
        }

        /// <summary>
        /// Returns without touching the window when no entry exists for this id, so on first use
        /// the window keeps its XAML defaults.
        /// </summary>
        public void LoadWindowSettings(Window window, string dialogId)
        {
            XDocument settingsDocument = this.GetSettingsDocument();
            XElement dialogSettingElement = GetDialogSettingElement(dialogId, settingsDocument);

            if (dialogSettingElement == null)
            {
                return;
            }

            SetWindowSettings(window, dialogSettingElement);
            this.SetChildrenSettings(window, dialogSettingElement);
        }

        /// <summary>
        /// The stored string is parsed again here before modifying, so entries that other dialogs
        /// have written in the meantime are kept.
        /// </summary>
        public void SaveWindowSettings(Window window, string dialogId)
        {
            XDocument settingsDocument = this.GetSettingsDocument();
            XElement dialogSettingElement = GetDialogSettingElement(dialogId, settingsDocument);

            if (dialogSettingElement == null)
            {
                dialogSettingElement = AddDialogSettingElementToSettingsDocument(dialogId, settingsDocument);
            }

            SaveWindowSettings(window, dialogSettingElement);
            this.SaveChildrenSettings(window, dialogSettingElement);

            // Writing through the wrapper saves immediately, once per call.
            this.applicationSettingsWrapper.SetWindowSettings(settingsDocument.ToString());
        }

        /// <summary>
        /// Returns an empty string, never null, both when the dialog has no entry and when the
        /// value is null, empty or only whitespace.
        /// </summary>
        public string LoadFromSettingsDocument(string dialogId, string settingName)
        {
            XDocument settingsDocument = this.GetSettingsDocument();
            XElement dialogSettingElement = GetDialogSettingElement(dialogId, settingsDocument);

            if (dialogSettingElement == null)
            {
                return string.Empty;
            }

            string settingValue = dialogSettingElement.GetChildElementValueAsString(settingName);

            if (!string.IsNullOrWhiteSpace(settingValue))
            {
                return settingValue;
            }

            return string.Empty;
        }

        public void SaveToSettingsDocument(string dialogId, string settingName, string settingValue)
        {
            XDocument settingsDocument = this.GetSettingsDocument();
            XElement dialogSettingElement = GetDialogSettingElement(dialogId, settingsDocument);

            if (dialogSettingElement == null)
            {
                dialogSettingElement = AddDialogSettingElementToSettingsDocument(dialogId, settingsDocument);
            }

            // SetElementValue creates the child element if it is absent and replaces its value if
            // present; a null settingValue removes the child.
            dialogSettingElement.SetElementValue(settingName, settingValue);
            this.applicationSettingsWrapper.SetWindowSettings(settingsDocument.ToString());
        }

        /// <summary>
        /// If several Dialog elements share the id, the first one is used; returns null when none
        /// matches.
        /// </summary>
        private static XElement GetDialogSettingElement(string dialogId, XDocument settingsDocument)
        {
            return settingsDocument.Root
                .Elements(DialogElementName)
                .Where(dialogSetting => dialogSetting.GetAttributeValueAsString(IdAttributeName) == dialogId)
                .FirstOrDefault();
        }

        /// <summary>
        /// Appends to the root; the caller must still serialize the document for the new element to
        /// be stored.
        /// </summary>
        private static XElement AddDialogSettingElementToSettingsDocument(string dialogId, XDocument settingsDocument)
        {
            XElement dialogSettingElement = new XElement(DialogElementName, new XAttribute(IdAttributeName, dialogId));
            settingsDocument.Root.Add(dialogSettingElement);

            return dialogSettingElement;
        }

        private static void SaveChildSettings(XElement userControls, UserControl child)
        {
            // Controls that do not implement the interface are skipped silently.
            IUiElementSavableSettings uiElement = child as IUiElementSavableSettings;

            if (uiElement == null)
            {
                return;
            }

            XElement childSettingElement = userControls.Elements(UserControlElementName)
                .Where(childSetting => childSetting.GetAttributeValueAsString(IdAttributeName) == uiElement.GetUiElementId)
                .FirstOrDefault();

            if (childSettingElement == null)
            {
                // The first save for a control id creates a new UserControl element under
                // UserControls.
                childSettingElement = new XElement(
                    UserControlElementName,
                    new XAttribute(IdAttributeName, uiElement.GetUiElementId));

                userControls.Add(childSettingElement);
            }

            // Hands the element to the control, which decides what to write into it.
            uiElement.GetSettings(childSettingElement);
        }

        private static void SetChildSettings(XElement userControlsElement, UserControl child)
        {
            if (!(child is IUiElementSavableSettings))
            {
                return;
            }

            IUiElementSavableSettings uiElement = (IUiElementSavableSettings)child;

            XElement childSettingElement = userControlsElement.Elements(UserControlElementName)
                .Where(childSetting => childSetting.GetAttributeValueAsString(IdAttributeName) == uiElement.GetUiElementId)
                .FirstOrDefault();

            // When there is no stored entry for this control, its current state is left unchanged.
            if (childSettingElement == null)
            {
                return;
            }

            uiElement.SetSettings(childSettingElement);
        }

        private static void SaveWindowSettings(Window window, XElement dialogSettingElement)
        {
            // Convert.ToInt32 rounds halves to even, so a width of 800.5 is stored as 800 and a
            // width of 801.5 as 802.
            dialogSettingElement.SetElementValue(WidthElementName, Convert.ToInt32(window.Width).ToString());
            dialogSettingElement.SetElementValue(HeightElementName, Convert.ToInt32(window.Height).ToString());
            dialogSettingElement.SetElementValue(TopElementName, Convert.ToInt32(window.Top).ToString());
            dialogSettingElement.SetElementValue(LeftElementName, Convert.ToInt32(window.Left).ToString());
            // The state is stored by its enum name, such as Maximized, and read back on load.
            dialogSettingElement.SetElementValue(WindowStateElementName, window.WindowState.ToString());
        }

        private static void SetWindowSettings(Window window, XElement dialogSettingElement)
        {
            window.Width = dialogSettingElement.GetChildElementValueAsIntDefaultZero(WidthElementName);
            window.Height = dialogSettingElement.GetChildElementValueAsIntDefaultZero(HeightElementName);
            window.Top = dialogSettingElement.GetChildElementValueAsIntDefaultZero(TopElementName);
            window.Left = dialogSettingElement.GetChildElementValueAsIntDefaultZero(LeftElementName);
            // Normal is passed as the fallback state.
            window.WindowState = dialogSettingElement.GetChildElementValueAsEnum<WindowState>(WindowStateElementName, WindowState.Normal);
        }

        private void SaveChildrenSettings(Window window, XElement dialogSettingElement)
        {
            // On save the UserControls container is created if absent, whereas SetChildrenSettings
            // returns early when it is missing.
            XElement userControls = dialogSettingElement.GetChildElementCreateIfNotExisting(UserControlsElementName);

            // The tree is walked lazily, and UserControls nested inside other UserControls are
            // visited as well, each under its own id.
            foreach (UserControl child in this.FindVisualChildren<UserControl>(window))
            {
                SaveChildSettings(userControls, child);
            }
        }

        private void SetChildrenSettings(Window window, XElement dialogSettingElement)
        {
            XElement userControlsElement = dialogSettingElement.Element(UserControlsElementName);

            if (userControlsElement == null)
            {
                return;
            }

            foreach (UserControl child in this.FindVisualChildren<UserControl>(window))
            {
                SetChildSettings(userControlsElement, child);
            }
        }

        /// <summary>
        /// An empty or whitespace setting yields a new document with an empty Dialogs root; a
        /// non-empty string must be well-formed XML, or XDocument.Parse throws.
        /// </summary>
        private XDocument GetSettingsDocument()
        {
            string windowSettings = this.applicationSettingsWrapper.GetWindowSettings();

            if (!string.IsNullOrWhiteSpace(windowSettings))
            {
                return XDocument.Parse(windowSettings);
            }

            return new XDocument(new XElement(DialogsElementName));
        }

        /// <summary>
        /// Walks the visual tree depth-first in pre-order: each match is yielded before its
        /// descendants, and the search continues below a match. The starting object itself is never
        /// yielded, only its descendants.
        /// </summary>
        private IEnumerable<T> FindVisualChildren<T>(DependencyObject dependencyObject) where T : DependencyObject
        {
            if (dependencyObject != null)
            {
                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(dependencyObject); i++)
                {
                    DependencyObject child = VisualTreeHelper.GetChild(dependencyObject, i);

                    if (child != null && child is T)
                    {
                        yield return (T)child;
                    }

                    foreach (T childOfChild in this.FindVisualChildren<T>(child))
                    {
                        yield return childOfChild;
                    }
                }
            }
        }
    }
}
