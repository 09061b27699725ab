using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

namespace Ralrotix.Desktop.ViewModels;

/// <summary>Finds the invoice that goods come back against, by its number or from the list.</summary>
public partial class ReturnEditorViewModel(Store store) : ObservableObject
{
    [ObservableProperty]
    private string invoiceNumber = "";

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(Lines))]
    private Invoice? invoice;

    [ObservableProperty]
    private bool isBrowsing;

    [ObservableProperty]
    private Invoice? selectedInvoice;

    [ObservableProperty]
    private string status = "";

    public ObservableCollection<Invoice> Invoices => store.Invoices;

    public List<Line> Lines => Invoice?.Lines ?? [];

    public Task FindAsync()
    {
        var number = InvoiceNumber.Trim();
        Invoice = store.Invoices.FirstOrDefault(i => i.Number.ToString() == number);
        Status = Invoice is null ? $"No invoice {number}" : "";
        return Task.CompletedTask;
    }

    // The selection is cleared so the invoice chosen last can be chosen again.
    [RelayCommand]
    private void Browse()
    {
        SelectedInvoice = null;
        IsBrowsing = true;
    }

    partial void OnSelectedInvoiceChanged(Invoice? value)
    {
        if (value is null) return;
        InvoiceNumber = value.Number.ToString();
        FindAsync();
        IsBrowsing = false;
    }
}
