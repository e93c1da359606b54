/*
 * Saves several host and document settings, switches them to the states a batch operation wants,
 * and writes the saved values back when disposed, so it is meant to wrap work in a using block.
 * The constructor reads and overrides only the groups whose flags are set. Dispose restores
 * exactly those same groups, so the flags and the saved fields must stay paired.
 */
using System;

using SW_API;

namespace dordeza
{
    public class AddinExecutionHelper : IDisposable
    {
        /// <summary>
        /// These flags are fixed at construction, and Dispose checks the same flags to decide which
        /// saved values to write back.
        /// </summary>
        public bool SWInstanceActions { get; private set; }
        public bool DisableModelViewUpdates { get; private set; }
        public bool DisableFeatureManager { get; private set; }

        /// <summary>
        /// These hold the prior host values captured by the constructor, and they carry meaning
        /// only when SWInstanceActions is true.
        /// </summary>
        private bool UserDefinedCIP;
        private bool UserDefinedLRDL;

        /// <summary>
        /// These hold the prior graphics-update and feature-tree states of the document, and each
        /// is captured only when its flag is set.
        /// </summary>
        private bool UserDefinedEGU;
        private bool UserDefinedEFT;
        private bool UserDefinedEFTW;

        private ModelDocument ActiveDoc;
        private SldWorks ActiveInstance;

        public AddinExecutionHelper(SldWorks activeInstance, ModelDocument activeDoc, bool swInstanceAction = false, bool disableModelViewUpdates = false, bool disableFeatureManager = false)
        {
            this.ActiveInstance = activeInstance;
            this.ActiveDoc = activeDoc;
            this.SWInstanceActions = swInstanceAction;
            this.DisableModelViewUpdates = disableModelViewUpdates;
            this.DisableFeatureManager = disableFeatureManager;

            // Use for actions that require prompting or defining a path
            if (this.SWInstanceActions)
            {
                // The current values are read before the overrides below so that Dispose can
                // return the user's own settings rather than defaults.
                UserDefinedCIP = this.ActiveInstance.CommandInProgress;
                UserDefinedLRDL = this.ActiveInstance.GetUserPreferenceToggle(UserPreferenceToggle.swLowResourceDrawingLoading);

                this.ActiveInstance.CommandInProgress = true;
                this.ActiveInstance.SetUserPreferenceToggle(UserPreferenceToggle.swLowResourceDrawingLoading, true);
            }

            // Use to prevent the viewport from refreshing and optimise execution speed
            if (this.DisableModelViewUpdates)
            {
                ModelView modelView = this.ActiveDoc.GetFirstModelView();
                // A document without a model view is left untouched, and nothing is saved for it.
                if (modelView != null)
                {
                    UserDefinedEGU = this.ActiveDoc.GetFirstModelView().EnableGraphicsUpdate;
                    modelView.EnableGraphicsUpdate = false;
                }
            }
            if (this.DisableFeatureManager)
            {
                UserDefinedEFT = this.ActiveDoc.FeatureManager.EnableFeatureTree;
                UserDefinedEFTW = this.ActiveDoc.FeatureManager.EnableFeatureTreeWindow;
                this.ActiveDoc.FeatureManager.EnableFeatureTree = false;
                this.ActiveDoc.FeatureManager.EnableFeatureTreeWindow = false;
            }
        }

        public void Dispose()
        {
            if (this.SWInstanceActions)
            {
                this.ActiveInstance.CommandInProgress = UserDefinedCIP;
                this.ActiveInstance.SetUserPreferenceToggle(UserPreferenceToggle.swLowResourceDrawingLoading, UserDefinedLRDL);
            }

            // Restores the original graphics state of the SW instance and SW Document
            if (this.DisableModelViewUpdates)
            {
                ModelView modelView = this.ActiveDoc.GetFirstModelView();
                if (modelView != null)
                {
                    modelView.EnableGraphicsUpdate = UserDefinedEGU;
                }
            }

            if (this.DisableFeatureManager)
            {
                this.ActiveDoc.FeatureManager.EnableFeatureTree = UserDefinedEFT;
                this.ActiveDoc.FeatureManager.EnableFeatureTreeWindow = UserDefinedEFTW;
            }
        }
    }
}
