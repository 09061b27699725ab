using System;
using System.Collections.Generic;
using System.Linq;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

namespace Ralrotix.Desktop.ViewModels;

/// <summary>A list of Store records that opens the selected one on its page.</summary>
public partial class RecordListViewModel<T>(IEnumerable<T> items, string page, Func<T, object>? context = null)
    : ObservableObject where T : class
{
    public IEnumerable<T> Items => items;

    [ObservableProperty]
    [NotifyCanExecuteChangedFor(nameof(OpenCommand))]
    private T? selected;

    [RelayCommand(CanExecute = nameof(HasSelected))]
    private void Open() => Navigator.Open(page, context is null ? Selected! : context(Selected!));

    private bool HasSelected() => Selected is not null;
}

public class JournalListViewModel(Store store) : RecordListViewModel<JournalEntry>(store.JournalEntries, "JournalEditor");

public class PayrollRunsViewModel(Store store) : RecordListViewModel<PayrollRun>(store.PayrollRuns, "PayrollRun");

public class WorkOrdersViewModel(Store store) : RecordListViewModel<WorkOrder>(store.WorkOrders, "WorkOrder");

/// <summary>
/// The page gets a ReconciliationViewModel around the record, not the record.
/// </summary>
public class ReconciliationsViewModel(Store store)
    : RecordListViewModel<Reconciliation>(store.Reconciliations, "Reconciliation", r => new ReconciliationViewModel(r));

/// <summary>Matches the book lines the user selects against the bank statement's balance.</summary>
public partial class ReconciliationViewModel(Reconciliation reconciliation) : ObservableObject
{
    public List<BookLineRow> Books => reconciliation.Books;

    public decimal StatementBalance => reconciliation.StatementBalance;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(Difference), nameof(IsBalanced))]
    private decimal selectedTotal;

    /// <summary>
    /// With a statement of 150 and 100 and 50 selected, the difference is 0.
    /// </summary>
    public decimal Difference => StatementBalance - SelectedTotal;

    public bool IsBalanced => Difference == 0;

    /// <summary>
    /// An empty selection gives 0, leaving the difference at the statement balance. Difference and
    /// IsBalanced are raised along with the total.
    /// </summary>
    public void SetSelectedBooks(List<BookLineRow> rows) => SelectedTotal = rows.Sum(r => r.Amount);
}
