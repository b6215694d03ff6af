// Stand-in for the Uol.PagSeguro billing service (local records only, no network).
// Record: /tmp/galrivex/pagseguro/<code>.txt, one "Key=Value" per line: Code, Reference, SenderEmail (may be empty), Status.
// Register always writes Status=1 (waiting); only test code may change Status (3 paid, 5 dispute, ...).
using System;
using System.Collections.Generic;
using System.IO;

namespace Uol.PagSeguro
{
    public class AccountCredentials
    {
        /// <summary>
        /// Email and token are dropped in this stub, so any credentials work. The library's
        /// credentials keep them for its requests to the service.
        /// </summary>
        public AccountCredentials(string email, string token) { }
    }

    public class Item
    {
        /// <summary>
        /// Every argument is dropped here, unlike the library's Item, which keeps id, description,
        /// quantity and amount for the payment request.
        /// </summary>
        public Item(string id, string description, int quantity, decimal amount) { }
    }

    public class PaymentRequest
    {
        private readonly List<Item> items = new List<Item>();
        public IList<Item> Items { get { return items; } }
        public string Currency { get; set; }
        public string Reference { get; set; }
    }

    public class Sender
    {
        public string Email { get; set; }
    }

    public class Transaction
    {
        public string Code { get; set; }
        public string Reference { get; set; }
        public int TransactionType { get; set; }
        public int TransactionStatus { get; set; }
        public Sender Sender { get; set; }
    }

    public static class PaymentService
    {
        public static Uri Register(AccountCredentials credentials, PaymentRequest payment)
        {
            string code = Guid.NewGuid().ToString("N").ToUpperInvariant();
            Directory.CreateDirectory(Records.Folder);
            File.WriteAllText(Records.PathOf(code), "Code=" + code + "\nReference=" + payment.Reference + "\nSenderEmail=\nStatus=1\n");
            return new Uri("http://127.0.0.1/pagseguro/checkout?code=" + code);
        }
    }

    public static class NotificationService
    {
        public static Transaction CheckTransaction(AccountCredentials credentials, string notificationCode)
        {
            Transaction t = new Transaction { Code = notificationCode, TransactionType = 1, TransactionStatus = 1, Sender = new Sender() };
            string file = Records.PathOf(notificationCode);
            if (!File.Exists(file))
                return t;
            foreach (string line in File.ReadAllLines(file))
            {
                int eq = line.IndexOf('=');
                if (eq < 0) continue;
                string key = line.Substring(0, eq).Trim(), value = line.Substring(eq + 1).Trim();
                if (key == "Code") t.Code = value;
                else if (key == "Reference") t.Reference = value;
                else if (key == "SenderEmail") t.Sender.Email = value;
                else if (key == "Status") t.TransactionStatus = int.Parse(value);
            }
            return t;
        }
    }

    internal static class Records
    {
        public const string Folder = "/tmp/galrivex/pagseguro";
        public static string PathOf(string code) { return Path.Combine(Folder, Path.GetFileName(code) + ".txt"); }
    }
}
