using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

namespace Ralrotix.Desktop.ViewModels;

/// <summary>
/// Food-service cashier: builds an order from the product search, seats it at a table, sends it to
/// the kitchen, and reopens an open order to add to it or to take its payment.
/// </summary>
public partial class FsCashierViewModel(Store store) : ObservableObject
{
    [ObservableProperty]
    private string searchText = "";

    [ObservableProperty]
    private List<Product> results = store.Search("");

    [ObservableProperty]
    [NotifyCanExecuteChangedFor(nameof(AddCommand))]
    private Product? selectedResult;

    [ObservableProperty]
    private Order order = new();

    [ObservableProperty]
    [NotifyCanExecuteChangedFor(nameof(ChooseTableCommand))]
    private string? selectedTable;

    [ObservableProperty]
    private bool isOrdersOpen;

    [ObservableProperty]
    private Order? selectedOrder;

    public ObservableCollection<string> Tables => store.Tables;

    public ObservableCollection<Order> Orders => store.Orders;

    public decimal Total => Order.Lines.Sum(l => l.Total);

    partial void OnSearchTextChanged(string value) => Results = store.Search(value);

    /// <summary>
    /// Swapping in a new or reopened order has to refresh the total and whether Send and Pay are
    /// enabled.
    /// </summary>
    partial void OnOrderChanged(Order value) => OrderChanged();

    partial void OnSelectedOrderChanged(Order? value)
    {
        // Null comes from OpenOrders clearing the selection; the current order stays.
        if (value is null) return;
        Order = value;
        IsOrdersOpen = false;
    }

    [RelayCommand(CanExecute = nameof(HasResult))]
    private void Add()
    {
        Line.Add(Order.Lines, SelectedResult!);
        // Lines change in place, so Order itself does not change and the refresh is raised here.
        OrderChanged();
    }

    [RelayCommand(CanExecute = nameof(HasTable))]
    private void ChooseTable() => Order.Table = SelectedTable;

    [RelayCommand(CanExecute = nameof(HasUnsentLines))]
    private void Send()
    {
        // Sent marks how many lines the kitchen has; with 2 sent, adding a third makes Send
        // available again.
        Order.Sent = Order.Lines.Count;
        // A reopened order is already in the list and must not be listed twice.
        if (!store.Orders.Contains(Order)) store.Orders.Add(Order);
        store.Save();
        Order = new();
    }

    // The selection is cleared so the order shown last can be chosen again.
    [RelayCommand]
    private void OpenOrders()
    {
        SelectedOrder = null;
        IsOrdersOpen = true;
    }

    [RelayCommand(CanExecute = nameof(HasLines))]
    private void Pay()
    {
        // The whole total is booked as cash, and the lines are copied into a new list for the
        // sale.
        store.Sales.Add(new Sale(DateTime.Now, [.. Order.Lines], Total, 0));
        store.Orders.Remove(Order);
        store.Save();
        Order = new();
    }

    private bool HasResult() => SelectedResult is not null;

    private bool HasTable() => SelectedTable is not null;

    private bool HasUnsentLines() => Order.Lines.Count > Order.Sent;

    private bool HasLines() => Order.Lines.Count > 0;

    private void OrderChanged()
    {
        OnPropertyChanged(nameof(Total));
        SendCommand.NotifyCanExecuteChanged();
        PayCommand.NotifyCanExecuteChanged();
    }
}
