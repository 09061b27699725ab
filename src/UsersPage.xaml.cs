/*
 * Passes both password box values to UsersViewModel.CreateAsync and clears the boxes only when
 * creation reports success.
 */
using System.Windows;
using System.Windows.Controls;
using Ralrotix.Desktop.ViewModels;

namespace Ralrotix.Desktop.Pages;

public partial class UsersPage : UserControl
{
    public UsersPage()
    {
        InitializeComponent();
    }

    private async void Create_Click(object sender, RoutedEventArgs e)
    {
        if (DataContext is not UsersViewModel vm)
            return;

        var success = await vm.CreateAsync(PasswordInput.Password, PasswordConfirmInput.Password);
        if (success)
        {
            // On failure the typed passwords stay in place for correction.
            PasswordInput.Clear();
            PasswordConfirmInput.Clear();
        }
    }
}
