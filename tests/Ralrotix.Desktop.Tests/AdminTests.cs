using System;
using System.Threading.Tasks;
using Ralrotix.Desktop.ViewModels;
using Xunit;

namespace Ralrotix.Desktop.Tests;

public class AdminTests
{
    [Fact]
    public async Task CreateUserKeepsOnlyAHash()
    {
        var store = TestStore.Create();
        var users = new UsersViewModel(store) { UserName = "ann" };

        // The password and confirmation go to CreateAsync, not to a property.
        Assert.True(await users.CreateAsync("secret", "secret"));

        var user = Assert.Single(store.Users);
        Assert.Equal("ann", user.Name);
        // The stored hash must not contain the password text.
        Assert.DoesNotContain("secret", user.PasswordHash);
        Assert.Equal("", users.UserName);
    }

    [Fact]
    public async Task CreateUserRefusesBlankTakenEmptyAndDifferent()
    {
        var store = TestStore.Create();
        store.Users.Add(new User("ann", "x"));
        var users = new UsersViewModel(store);

        // The cases are a blank name, a name already taken in another case, an empty password, and
        // a confirmation that differs.
        foreach (var (name, password, confirm) in new[] { (" ", "a", "a"), ("ANN", "a", "a"), ("bob", "", ""), ("bob", "a", "b") })
        {
            users.UserName = name;
            Assert.False(await users.CreateAsync(password, confirm));
            // Every refusal leaves a status message.
            Assert.NotEqual("", users.Status);
        }
        Assert.Single(store.Users);
    }

    [Fact]
    public void ListsOpenTheSelectedRecordsPage()
    {
        var store = TestStore.Create();
        var entry = new JournalEntry(1, DateTime.Today, "Rent", []);
        store.JournalEntries.Add(entry);
        var reconciliation = new Reconciliation("Bank", 0, []);
        store.Reconciliations.Add(reconciliation);
        var journal = new JournalListViewModel(store);
        var reconciliations = new ReconciliationsViewModel(store) { Selected = reconciliation };
        (string Page, object Context)? opened = null;
        Action<string, object> handler = (page, context) => opened = (page, context);
        // Opened is a static event, so the handler is removed in finally to keep other tests from
        // seeing it.
        Navigator.Opened += handler;
        try
        {
            // With nothing selected, Open is disabled.
            Assert.False(journal.OpenCommand.CanExecute(null));
            journal.Selected = entry;
            journal.OpenCommand.Execute(null);
            Assert.Equal(("JournalEditor", (object)entry), opened);

            reconciliations.OpenCommand.Execute(null);
            Assert.Equal("Reconciliation", opened!.Value.Page);
            // Reconciliations open with a view model built from the record.
            Assert.IsType<ReconciliationViewModel>(opened.Value.Context);
        }
        finally
        {
            Navigator.Opened -= handler;
        }
    }

    [Fact]
    public void SelectedBooksThatMatchTheStatementBalance()
    {
        var books = new BookLineRow[] { new(DateTime.Today, "a", 100), new(DateTime.Today, "b", 50), new(DateTime.Today, "c", 30) };
        var reconciliation = new ReconciliationViewModel(new Reconciliation("Bank", 150, [.. books]));
        // No books are selected yet, so the difference is the full 150.
        Assert.False(reconciliation.IsBalanced);

        // 100 + 50 matches the 150 statement; c's 30 is left out.
        reconciliation.SetSelectedBooks([books[0], books[1]]);

        Assert.Equal(0, reconciliation.Difference);
        Assert.True(reconciliation.IsBalanced);
    }
}
