using System.Linq;
using System.Windows.Controls;
using Ralrotix.Desktop.ViewModels;

namespace Ralrotix.Desktop.Pages;

/// <summary>
/// Reconciliation editor. The book multi-select binds through the code-behind.
/// </summary>
public partial class ReconciliationPage : UserControl
{
    public ReconciliationPage() => InitializeComponent();

    private void Book_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        // SelectedItems cannot be bound, so the whole selection is pushed as a fresh list on every
        // change; rows of other types are dropped.
        if (DataContext is ReconciliationViewModel vm)
            vm.SetSelectedBooks(BookGrid.SelectedItems.OfType<BookLineRow>().ToList());
    }
}
