/*
 * Hosts the editable list of classification items, building one ClassificationItem for each entry
 * of the setup's setupDataClone and limiting the list to 8. Each item adds itself to
 * listOfClassifications and to the flow panel. Each item's Notify event calls UpdateContainer, so
 * the add button tracks the count. The show checkbox and the reset button write into the setup's
 * clone data and raise the static Notify event for listeners.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ZALNERO.AUD.SettingsData;

namespace ZALNERO.AUD.AUDUIControls
{
    public partial class ClassificationContainer : UserControl
    {
        /// <summary>
        /// Shared with every ClassificationItem, which adds itself on construction and removes
        /// itself on close; its Count drives the limit of 8.
        /// </summary>
        private readonly List<ClassificationItem> listOfClassifications = new List<ClassificationItem>();
        private ClassificationSetup classificationsAreasList;
        
        public ClassificationContainer()
        {
            InitializeComponent();
        }

    
        /// <summary>
        /// Must run before the checkbox or the buttons are used, because their handlers dereference
        /// classificationsAreasList.
        /// </summary>
        public void SetupClassificationAreas(ClassificationSetup classificationsAreasList)
        {
            this.classificationsAreasList = classificationsAreasList;
            SetUpContainer();
        }

        private void SetUpContainer()
        {
            // Uses the constructor that wraps an existing setup item, which does not append that
            // item to setupDataClone again while this loop walks the list.
            for (int i = 0; i < classificationsAreasList.setupDataClone.Count; i++)
            {
                ClassificationItem item = new ClassificationItem(listOfClassifications, classificationsAreasList, ClassificationPanel, classificationsAreasList.setupDataClone[i]);
                item.Notify += UpdateContainer;
            }

            // Setting Checked may raise CheckedChanged, which copies the value back to
            // IsShowenClone and raises Notify.
            checkBoxSpeechShowClassification.Checked = classificationsAreasList.IsShowenClone;
            UpdateContainer();
        }

        private void UpdateContainer()
        {
            // At exactly 8 items the add button is disabled; any lower count enables it.
            if (listOfClassifications.Count == 8)
            {
                btnAddNewClassification.Enabled = false;
                return;
            }
            btnAddNewClassification.Enabled = true;
        }

        private void BtnAddNewClassificationClick(object sender, EventArgs e)
        {
            // Below 8, the new item registers itself in the list, setupDataClone and the panel
            // from its constructor, then the button state is rechecked.
            if (listOfClassifications.Count < 8)
            {
                ClassificationItem item = new ClassificationItem(listOfClassifications, classificationsAreasList, ClassificationPanel);

                item.Notify += UpdateContainer;
                ClassificationPanel.Controls.Add(item);
                ClassificationPanel.ScrollControlIntoView(item);
                if (listOfClassifications.Count == 8)
                {
                    btnAddNewClassification.Enabled = false;
                    return;
                }
                btnAddNewClassification.Enabled = true;
            }
        }

        private void CheckBoxSpeechShowClassificationCheckedChanged(object sender, EventArgs e)
        {
            classificationsAreasList.IsShowenClone = checkBoxSpeechShowClassification.Checked;
            NotifyEvent();
        }

        private void NotifyEvent()
        {
            if (Notify != null)
            {
                Notify();
            }
        }

        private void Button1Click(object sender, EventArgs e)
        {
            listOfClassifications.Clear();
            // Defaults are loaded before the panel is rebuilt, so SetUpContainer reads the reset
            // setupDataClone.
            classificationsAreasList.LoadDefaultValues();
            ClassificationPanel.Controls.Clear();
            SetUpContainer();
            NotifyEvent();
        }

        public static event ClassificationItem.Observer Notify;
    }
}
