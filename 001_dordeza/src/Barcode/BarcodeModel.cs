/*
 * Applies the saved barcode rules to the active document. Rules are loaded from the application
 * settings. Then, for the document-level properties and each configuration's properties, every
 * rule whose source property exists has its value encoded and written to the target property. A
 * message box reports success, an empty rule set, or the message of the first exception. After an
 * exception, the remaining work stops, while properties already written stay changed.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using dordeza.Properties;
using SW_API;

namespace dordeza.Barcode
{
    class BarcodeModel
    {
        DordeZa UserAddin;
        
        public BarcodeModel(DordeZa userAddin, BarcodeSettingsForm barcodeForm)
        {
            UserAddin=userAddin;
        }

        public void EncodeBarcodes()
        {
            try
            {
                BarcodeSettings settings = BarcodeSettings.fromXml(Settings.Default.BarcodeSettings);
                if(!settings.Rules.Any())
                {
                    MessageBox.Show("No rules for barcode generation defined! Define the rules in the BarcodeSettings form!");
                    return;
                }

                ModelDocument activeDoc = UserAddin.SWInstance.GetActiveDocument();
                var configurations = activeDoc.GetConfigurationNames().ToList();
                configurations.Insert(0, ""); //document (not configuration) specific properties
                
                foreach (var config in configurations)
                {
                    var cpm =activeDoc.GetCustomPropertyManager(config);
                    if (cpm == null) continue;

                    // The names are read once per configuration, so a target property created by
                    // an earlier rule is not found as a source by later rules in the same pass.
                    var props = cpm.GetNames();
                    if (props == null) continue;

                    foreach(var rule in settings.Rules)
                    {
                        var fromProp = props.FirstOrDefault(p => p == rule.FromVariable);
                        if (!String.IsNullOrEmpty(fromProp))
                        {
                            var fromValue = cpm.GetValue(fromProp);
                            var toValue = rule.Encode(fromValue);
                            cpm.AddOrUpdate(rule.ToVariable, toValue);
                        }
                    }
                }
                MessageBox.Show("Processed OK.", "Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch(Exception e)
            {
                MessageBox.Show(e.Message, "Error");
            }

        }
    }
}
