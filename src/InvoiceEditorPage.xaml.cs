/*
 * Code-behind for an invoice editor that routes keyboard input from the scan box to the view model
 * and keeps focus on that box. Arrow and page keys move the suggestion highlight, Escape closes
 * open suggestions, and Enter or a tile click adds an entry. Selection changes in both lists
 * scroll the selected item into view.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Ralrotix.Desktop.ViewModels;

namespace Ralrotix.Desktop.Pages;

public partial class InvoiceEditorPage : UserControl
{
    public InvoiceEditorPage()
    {
        InitializeComponent();
        // Focus goes to the scan box on load so input can start right away.
        Loaded += (_, _) => ScanInput.Focus();
    }

    private InvoiceEditorViewModel? Vm => DataContext as InvoiceEditorViewModel;

    private async void Scan_PreviewKeyDown(object sender, KeyEventArgs e)
    {
        InvoiceEditorViewModel? vm = Vm;
        if (vm is null) return;

        // Up/Down step one suggestion, PageUp/PageDown step eight.
        switch (e.Key)
        {
            case Key.Down:
                vm.MoveSuggestion(1);
                e.Handled = true;
                break;
            case Key.Up:
                vm.MoveSuggestion(-1);
                e.Handled = true;
                break;
            case Key.PageDown:
                vm.MoveSuggestion(8);
                e.Handled = true;
                break;
            case Key.PageUp:
                vm.MoveSuggestion(-8);
                e.Handled = true;
                break;

            // Escape is left unhandled when no suggestions are open, so it still reaches other
            // handlers.
            case Key.Escape when vm.IsSuggestionsOpen:
                vm.CloseSuggestions();
                e.Handled = true;
                break;

            case Key.Enter:
                // Handled must be set before the await. Once the handler yields, the event has
                // already finished routing.
                e.Handled = true;
                await vm.AddScannedAsync();
                ScanInput.Focus();
                break;
        }
    }

    // Keep the suggestion strip scrolled so the highlighted tile stays visible
    // as the user arrows around the grid — mirrors LinesGrid_SelectionChanged.
    private void SuggestList_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        if (SuggestList.SelectedItem is not null)
        {
            SuggestList.ScrollIntoView(SuggestList.SelectedItem);
        }
    }

    // Single mouse click on a suggestion tile commits it.
    private void SuggestList_Click(object sender, MouseButtonEventArgs e)
    {
        if (Vm is null) return;
        // The click may land on an inner element of the tile, so the tree is walked up to the
        // enclosing ListBoxItem.
        if (FindParent<ListBoxItem>(e.OriginalSource as DependencyObject)?.DataContext is ProductSuggestion s)
        {
            Vm.AddSuggestion(s);
            ScanInput.Focus();
        }
    }

    // Keep the selected product line inside the viewport when arrowing/tabbing.
    private void LinesGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        if (LinesGrid.SelectedItem is not null)
        {
            LinesGrid.ScrollIntoView(LinesGrid.SelectedItem);
        }
    }

    private static T? FindParent<T>(DependencyObject? d) where T : DependencyObject
    {
        while (d is not null)
        {
            if (d is T hit) return hit;
            // Non-visual nodes, such as text content elements, have no visual parent, so the
            // logical parent is used for them. The loop ends with null at the top of the tree.
            d = d is System.Windows.Media.Visual or System.Windows.Media.Media3D.Visual3D
                ? System.Windows.Media.VisualTreeHelper.GetParent(d)
                : System.Windows.LogicalTreeHelper.GetParent(d);
        }
        return null;
    }
}
