using SeldaNix.ViewModels;
using System.Windows;

namespace SeldaNix
{
    /// <summary>
    /// The main window: a splash over the React content until the content has loaded.
    /// </summary>
    public partial class Shell : Window
    {
        /// <summary>
        /// Shell
        /// </summary>
        /// <param name="viewModel">viewModel</param>
        public Shell(ShellViewModel viewModel)
        {
            InitializeComponent();

            DataContext = viewModel;
        }
    }
}
