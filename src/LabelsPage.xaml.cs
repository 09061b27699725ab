using System.Windows.Controls;
using System.Windows.Input;
using Ralrotix.Desktop.ViewModels;

namespace Ralrotix.Desktop.Pages;

/// <summary>
/// Label catalog. Enter in the search box adds from the search; double-clicking
/// a result row runs the add command.
/// </summary>
public partial class LabelsPage : UserControl
{
    public LabelsPage()
    {
        InitializeComponent();
        // Focus waits for Loaded because the box cannot take keyboard focus before the control is
        // in the visual tree.
        Loaded += (_, _) => FilterInput.Focus();
    }

    private LabelsViewModel? Vm => DataContext as LabelsViewModel;

    private void Filter_PreviewKeyDown(object sender, KeyEventArgs e)
    {
        if (e.Key == Key.Enter && Vm is { } vm)
        {
            // Marking Enter handled keeps it from reaching the box or any default button.
            e.Handled = true;
            // Focus is restored so the next search can be typed without the mouse.
            vm.AddFromSearch();
            FilterInput.Focus();
        }
    }

    private void Results_DoubleClick(object sender, MouseButtonEventArgs e)
    {
        // The command is checked first so a double-click with no valid selection does nothing.
        if (Vm is { } vm && vm.AddCommand.CanExecute(null))
            vm.AddCommand.Execute(null);
    }
}
