// Registers a member, checks the sign-in and works a shopping cart through Company.BLL, against the
// database of a running site (the connection string is in CartExample.exe.config).
using System;
using System.Data;
using Company.BLL;

class Program
{
    static void Main()
    {
        string productId = new InTable().InsTable("InfoTitle|ProductMoney", "示例产品|12.5", "Product");
        Console.WriteLine("product: " + productId);
        // The tick count makes the member name different on each run, so repeated runs do not
        // register the same name twice.
        string name = "demo" + DateTime.Now.Ticks;
        Users users = new Users();
        string userId = users.InsUsers(name, "secret", "", "", "demo@example.com", "", "", "", 0);
        Console.WriteLine("member: " + userId);
        // Prints how many rows CheckUsers returns for the right password and for a wrong one.
        Console.WriteLine("sign-in: " + users.CheckUsers(name, "secret").Rows.Count + ", wrong password: " + users.CheckUsers(name, "wrong").Rows.Count);
        ShopCart cart = new ShopCart();
        string first = cart.InsShopCart(userId, int.Parse(productId), 2);
        string second = cart.InsShopCart(userId, int.Parse(productId), 1);
        Console.WriteLine("count changed: " + cart.UpShopCartNum(int.Parse(first), 5));
        // DelShopCart takes a condition text, so the id is passed through int.Parse first; a
        // non-numeric id throws here instead of reaching the condition.
        Console.WriteLine("removed: " + cart.DelShopCart("ShopCartId=" + int.Parse(second)));
        // The user id is written between single quotes inside the filter text.
        foreach (DataRow row in cart.ShopCartPage("UserID='" + userId + "'", 0, 10).Rows)
        {
            Console.WriteLine("cart: " + row["InfoTitle"] + " x " + row["TotalNum"] + " at " + row["ProductMoney"] + " (" + row["countpage"] + " in cart)");
        }
    }
}
