/*
 * Code-behind for a stock transfer scan page that routes key presses in the scan box and clicks in
 * the suggestion list to the StockTransferViewModel found in DataContext. After each added item,
 * focus goes back to the scan box so scanning can continue without the mouse.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Ralrotix.Desktop.ViewModels;

namespace Ralrotix.Desktop.Pages;

public partial class StockTransferPage : UserControl
{
    public StockTransferPage()
    {
        InitializeComponent();
        // Focus is set on Loaded, not in the constructor, because the control cannot take focus
        // before it is loaded.
        Loaded += (_, _) => ScanInput.Focus();
    }

    private StockTransferViewModel? Vm => DataContext as StockTransferViewModel;

    private void Scan_PreviewKeyDown(object sender, KeyEventArgs e)
    {
        var vm = Vm;
        if (vm is null) return;
        switch (e.Key)
        {
            case Key.Down:
                vm.MoveSuggestion(+1);
                e.Handled = true;
                break;
            case Key.Up:
                vm.MoveSuggestion(-1);
                e.Handled = true;
                break;
            case Key.Escape:
                // Escape is marked handled only while suggestions are open, so otherwise other
                // handlers still receive it.
                if (vm.IsSuggestionsOpen)
                {
                    vm.CloseSuggestions();
                    e.Handled = true;
                }
                break;
            case Key.Enter:
                e.Handled = true;
                vm.AddScanned();
                ScanInput.Focus();
                break;
        }
    }

    private void SuggestList_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        if (SuggestList.SelectedItem is not null)
            SuggestList.ScrollIntoView(SuggestList.SelectedItem);
    }

    private void SuggestList_Click(object sender, MouseButtonEventArgs e)
    {
        DependencyObject? source = e.OriginalSource as DependencyObject;
        // Walks up from the clicked element, such as text inside an item template, to its
        // ListBoxItem. Visual elements use the visual tree and others, like a Run, use the logical
        // tree.
        while (source is not null && source is not ListBoxItem)
        {
            source = source is Visual
                ? VisualTreeHelper.GetParent(source)
                : LogicalTreeHelper.GetParent(source);
        }

        // A click outside any item leaves source null and is ignored.
        if (source is ListBoxItem { DataContext: ProductSuggestion suggestion } && Vm is not null)
        {
            Vm.AddSuggestion(suggestion);
            ScanInput.Focus();
        }
    }
}
