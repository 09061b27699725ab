using System;
using System.Linq;
using Ralrotix.Desktop.ViewModels;
using Xunit;

namespace Ralrotix.Desktop.Tests;

public class SalesTests
{
    /// <summary>
    /// Each code goes through the scan box as a cashier would type it.
    /// </summary>
    private static PosViewModel Scan(Store store, params string[] codes)
    {
        var pos = new PosViewModel(store);
        foreach (var code in codes)
        {
            pos.ScanText = code;
            pos.SubmitScan();
        }
        return pos;
    }

    [Fact]
    public void SaveThenLoadKeepsProductsAndLineQuantity()
    {
        // A fresh path keeps this file apart from other tests.
        var path = TestStore.NewPath();
        var store = TestStore.Create(path);
        store.Sales.Add(new Sale(DateTime.Now, [new Line { Product = store.Products[0], Quantity = 3 }], 4.50m, 0));
        store.Save();

        var loaded = Store.Load(path);

        // Product is a record, so this compares values, not references.
        Assert.Equal(store.Products, loaded.Products);
        Assert.Equal(3, loaded.Sales.Single().Lines.Single().Quantity);
    }

    [Fact]
    public void PosScansAndPaysCash()
    {
        var store = TestStore.Create();
        // 999 is unknown and only sets the status; two 4001 and one 400 come to 5.00.
        var pos = Scan(store, "4001", "400", "4001", "999");
        Assert.Contains("999", pos.Status);

        pos.PayCashCommand.Execute(null);

        var sale = Assert.Single(store.Sales);
        Assert.Equal(5.00m, sale.Cash);
        Assert.Equal(0, sale.Card);
        Assert.Empty(pos.Lines);
        // Paying empties the cart, which disables payment.
        Assert.False(pos.PayCashCommand.CanExecute(null));
    }

    [Fact]
    public void PosQuantityTakesOnlyANumberAboveZero()
    {
        var pos = Scan(TestStore.Create(), "400");
        // "abc" does not parse and "0" is not above zero; both leave the quantity at 1.
        foreach (var bad in new[] { "abc", "0" })
        {
            pos.ScanText = bad;
            pos.QtyCommand.Execute(null);
            Assert.Equal(1, pos.SelectedLine!.Quantity);
        }

        pos.ScanText = "3";
        pos.QtyCommand.Execute(null);

        // Three of code 400 at 2.00 each.
        Assert.Equal(6.00m, pos.Total);
        Assert.Equal("", pos.ScanText);
    }

    [Fact]
    public void PosHoldParksTheSaleAndRecallsIt()
    {
        var pos = Scan(TestStore.Create(), "400");
        pos.HoldCommand.Execute(null);
        Assert.Empty(pos.Lines);
        Assert.False(pos.PayCashCommand.CanExecute(null));

        // The cart is empty now, so Hold recalls the parked sale.
        pos.HoldCommand.Execute(null);

        Assert.Equal(2.00m, pos.Total);
        // A new till has nothing to hold or recall.
        Assert.False(new PosViewModel(TestStore.Create()).HoldCommand.CanExecute(null));
    }

    [Fact]
    public void PosMixedPaymentSplitsCashAndCard()
    {
        var store = TestStore.Create();
        var pos = Scan(store, "300", "400");
        // 6 is the whole total of 300 and 400, so the split is refused.
        pos.ScanText = "6";
        pos.PayMixedCommand.Execute(null);
        Assert.Empty(store.Sales);

        pos.ScanText = "2";
        pos.PayMixedCommand.Execute(null);

        var sale = Assert.Single(store.Sales);
        Assert.Equal((2m, 4m), (sale.Cash, sale.Card));
    }

    [Fact]
    public void CashierSendsReopensAndPaysAnOrder()
    {
        var store = TestStore.Create();
        store.Tables.Add("T1");
        var cashier = new FsCashierViewModel(store) { SearchText = "mil" };
        cashier.SelectedResult = Assert.Single(cashier.Results);
        cashier.AddCommand.Execute(null);
        cashier.SearchText = "";
        cashier.SelectedResult = cashier.Results[0];
        cashier.AddCommand.Execute(null);
        cashier.SelectedTable = "T1";
        cashier.ChooseTableCommand.Execute(null);
        cashier.SendCommand.Execute(null);

        var order = Assert.Single(store.Orders);
        Assert.Equal("T1", order.Table);
        cashier.OpenOrdersCommand.Execute(null);
        cashier.SelectedOrder = order;
        Assert.Same(order, cashier.Order);
        Assert.False(cashier.IsOrdersOpen);
        // The order reopens with every line sent, so Send stays off until Butter is added.
        Assert.False(cashier.SendCommand.CanExecute(null));
        cashier.SelectedResult = cashier.Results.Single(p => p.Name == "Butter");
        cashier.AddCommand.Execute(null);
        Assert.True(cashier.SendCommand.CanExecute(null));

        cashier.PayCommand.Execute(null);

        // The whole 7.50 goes in as cash, and the paid order leaves the list.
        Assert.Equal(7.50m, Assert.Single(store.Sales).Cash);
        Assert.Empty(store.Orders);
    }

    [Fact]
    public void CashierCannotSendOrPayAnEmptyOrder()
    {
        var cashier = new FsCashierViewModel(TestStore.Create());

        Assert.False(cashier.SendCommand.CanExecute(null));
        Assert.False(cashier.PayCommand.CanExecute(null));
    }
}
