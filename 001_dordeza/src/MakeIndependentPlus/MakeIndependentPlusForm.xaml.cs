/*
 * Lets the user set a working directory and a rule for clearing custom properties, then drives a
 * MakeIndependentPlusModel through its retrieve and run steps. The constructor loads stored
 * settings into the controls and registers SetStatus as the model's status callback.
 * SaveAndSaveAndSetProperties copies the controls back into both the model and the stored
 * settings; it runs at startup, on closing, before retrieving and after browsing. Retrieve Data
 * fills the grid with the model's rows and enables Make Independent, which hands the grid's list
 * back to the model. VisibilityConverter shows per-row error and warning markers.
 */
using dordeza.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Forms;
using SW_API;
using PDM_API;

namespace dordeza.MakeIndependentPlus
{
    /// <summary>
    /// Interaction logic for MakeIndependentPlusForm.xaml
    /// </summary>
    internal partial class MakeIndependentPlusForm : Window
    {
        /// <summary>
        /// The logic behind the Make Independent Plus
        /// </summary>
        internal MakeIndependentPlusModel MipModel;
        /// <summary>
        /// Any exception during setup closes the window and shows its message in a box.
        /// </summary>
        internal MakeIndependentPlusForm(MakeIndependentPlusModel mipModel)
        {
            InitializeComponent();
            Closing += OnWindowClosing;
            try
            {
                this.MipModel = mipModel;
                
                // From here on, the model's status messages are shown in this window's label.
                MipModel.StatusChange = SetStatus;
                MipDataGrid.RowEditEnding += OnRowEditEnding;
                // Stays disabled until a retrieve succeeds, so the run cannot start from an empty
                // grid.
                MakeIndependentBtn.IsEnabled = false;
                WorkingDirTb.Text = Settings.Default.MakeIndependent_WorkingDir;
                ClearCustomPropNamesTb.Text = Settings.Default.MakeIndependent_CustomProps;
                // The stored int checks the one radio button whose enum value it equals; if it
                // matches none, no button is checked and the next save falls back to CustomProps.
                clearCustomPropOptsRb_Custom.IsChecked = Settings.Default.MakeIndependent_CustomPropsOpt.Equals((int)ClearCustomProps.CustomProps);
                clearCustomPropOptsRb_Active.IsChecked = Settings.Default.MakeIndependent_CustomPropsOpt.Equals((int)ClearCustomProps.ActiveConfigProps);
                clearCustomPropOptsRb_Both.IsChecked = Settings.Default.MakeIndependent_CustomPropsOpt.Equals((int)ClearCustomProps.Both);
                // Pushes the loaded values into the model before any operation reads them.
                SaveAndSaveAndSetProperties();
                SetStatus("Please set your working directory (to look for references) and then run Retrieve Data process.", MessageType.Info);
                
            } catch (Exception ex)
            {
                Close();
                System.Windows.MessageBox.Show(ex.Message, "SELDETOR Tools - Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Runs on every close, including Save and Close, so control values are stored even if the
        /// user closes without saving.
        /// </summary>
        private void OnWindowClosing(object sender, CancelEventArgs e)
        {
            SaveAndSaveAndSetProperties();
        }

      


        private void OnRowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            
            // forcefully trigger a refresh of the data grid values
            var itemsSource = MipDataGrid.ItemsSource;
            MipDataGrid.ItemsSource = null;
            MipDataGrid.ItemsSource = itemsSource;
           
        }

        private void RetrieveDataBtn_Click(object sender, RoutedEventArgs e)
        {
            // Cleared first, so a failed retrieve leaves the grid empty.
            MipDataGrid.ItemsSource = null;
            try
            {
                // The resolved path is discarded; only the exception matters, and it is raised for
                // a malformed path. A well-formed path that does not exist still passes.
                var attempt = System.IO.Path.GetFullPath(WorkingDirTb.Text);

            } catch (Exception ex)
            {
                SetStatus($"Invalid working directory: {ex.Message}", MessageType.Error);
                return;
            }
            SaveAndSaveAndSetProperties(); //always save before ops
            try
            {
               
                MipDataGrid.ItemsSource = (MipModel.RetrieveData());
                MakeIndependentBtn.IsEnabled = true;
                SetStatus("Make sure to set your working directory to search for references then run Retrieve Data process.", MessageType.Info);
            } catch (Exception ex)
            {
                SetStatus($"Failed to retrieve data: {ex.Message}", MessageType.Error);
            }
        }

        private void MakeIndependentBtn_Click(object sender, RoutedEventArgs e)
        {
            // The as cast yields null unless the source is a List of these rows, which is what
            // RetrieveData returns.
            var currentItems = MipDataGrid.ItemsSource as List<MakeIndependentPlusData>;
            MipModel.RunMakeIndependent(currentItems);
        }

        /// <summary>
        /// Saves the root document through the model; Close then fires OnWindowClosing, which
        /// stores the settings.
        /// </summary>
        private void SaveAndCloseBtn_Click(object sender, RoutedEventArgs e)
        {
            //Save data
            MipModel.Save();
            Close();
        }

        private void BrowseWorkingDir_Click(object sender, RoutedEventArgs e)
        {
            // A cancelled dialog returns null and leaves the directory unchanged; on OK, the vault
            // view is looked up again for the new directory.
            string res = ShowDirectoryBrowser(MipModel.WorkingDirectory);
            if (res != null)
            {
                WorkingDirTb.Text = res;
                MipModel.WorkingDirectory = res;
                MipModel.InitVaultView();
            }
            SaveAndSaveAndSetProperties();
        }

        private void DataGridBrowse_Click(object sender, RoutedEventArgs e)
        {
            // The grid's current item is the row whose path is edited.
            MakeIndependentPlusData currentData = (MakeIndependentPlusData)MipDataGrid.CurrentItem;
            string res = ShowDirectoryBrowser(currentData.NewDirPath);
            if (res != null && res != currentData.NewDirPath)
            {
                currentData.NewDirPath = res;
                // forcefully trigger a refresh of the data grid values
                var itemsSource = MipDataGrid.ItemsSource;
                MipDataGrid.ItemsSource = null;
                MipDataGrid.ItemsSource = itemsSource;
                
            }
        }

        private string ShowDirectoryBrowser(string initialPath)
        {
            var fb = new FolderBrowserDialog();
            fb.SelectedPath = initialPath;
            var res = fb.ShowDialog();
            if (res == System.Windows.Forms.DialogResult.OK)
            {
                return fb.SelectedPath;
            }
            return null;
        }
        /// <summary>
        /// Splits the names on '|', so "Title|Author" gives two names and text without a bar gives
        /// one; the whole text is also stored unchanged. Settings.Default.Save persists all three
        /// values for the next session.
        /// </summary>
        private void SaveAndSaveAndSetProperties()
        {
            string[] customProps = ClearCustomPropNamesTb.Text.Split('|');
            MipModel.CustomProperties = customProps;

            Settings.Default.MakeIndependent_CustomProps = ClearCustomPropNamesTb.Text;
            // Defaults to CustomProps when neither of the other two buttons is checked.
            ClearCustomProps clearOpt = ClearCustomProps.CustomProps;
            if (clearCustomPropOptsRb_Active.IsChecked.GetValueOrDefault())
            {
                clearOpt = ClearCustomProps.ActiveConfigProps;
            } else if (clearCustomPropOptsRb_Both.IsChecked.GetValueOrDefault())
            {
                clearOpt = ClearCustomProps.Both;
            }
            MipModel.CustomPropertiesOpt = clearOpt;
            Settings.Default.MakeIndependent_CustomPropsOpt = (int)clearOpt;

            MipModel.WorkingDirectory = this.WorkingDirTb.Text;
            Settings.Default.MakeIndependent_WorkingDir = this.WorkingDirTb.Text;

            Settings.Default.Save();
        }

        private void SetStatus(string message, MessageType messageType)
        {
            this.StatusLb.Content = message;
            switch (messageType)
            {
                case MessageType.Info:
                    StatusLb.Foreground = Brushes.DodgerBlue;
                    break;
                case MessageType.Warning:
                    StatusLb.Foreground = Brushes.LightYellow;
                    break;
                case MessageType.Error:
                    StatusLb.Foreground = Brushes.IndianRed;
                    // Error messages also block on a modal box until it is dismissed.
                    System.Windows.MessageBox.Show(message, "DORDEZA Error", MessageBoxButton.OK, MessageBoxImage.Error); //show alert if error
                    break;
            }
            // force update UI
            StatusLb.Dispatcher.Invoke(() => { return; }, System.Windows.Threading.DispatcherPriority.Render);
        }
    }
    public class VisibilityConverter : IValueConverter
    {
        /// <summary>
        /// A parameter of "Error" or "Warning" selects which row flag drives visibility; any other
        /// parameter hides the marker. Hidden keeps the marker's layout space.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var dataItem = (MakeIndependentPlusData)value;
            if (parameter.ToString() == "Error")
            {
                return dataItem.HasError ? Visibility.Visible : Visibility.Hidden;
            } else if (parameter.ToString() == "Warning")
            {
                return dataItem.HasWarning ? Visibility.Visible : Visibility.Hidden;
            }
            return Visibility.Hidden;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The converter is one-way; binding back to the source throws.
            throw new NotImplementedException();
        }
    }
}
