/*
 * Entity classes mapped by the context: menu items, purchase invoices and inventory movements,
 * plus small vendor, item and inventory types reached through navigations. Each Id is the key by
 * convention and is set by the database on save.
 */
namespace Entities
{
    public class MenuItem
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public bool IsPrime { get; set; }
        public int Status { get; set; }
    }

    public class PurchaseInvoice
    {
        public int Id { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Saving an invoice with a new Vendor inserts the vendor too; a vendor instance shared by
        /// several invoices is inserted once.
        /// </summary>
        public Vendor Vendor { get; set; }
        public decimal Discount { get; set; }
        public decimal Tax { get; set; }
        public DateTime FakeDate { get; set; }
        public string PaymentMethod { get; set; }
        public int Status { get; set; }
        public DateTime? InvoicePurchaseDate { get; set; }
        public string AccountInvoiceNumber { get; set; }
        public string Description { get; set; }
    }

    public class InventoryMovement
    {
        public int Id { get; set; }
        /// <summary>
        /// No navigation goes with this, so a movement refers to its invoice only by this value,
        /// which may be null.
        /// </summary>
        public int? PurchaseInvoiceId { get; set; }
        public string TypeMove { get; set; }
        public Item Items { get; set; }
        public Inventory InventoryItem { get; set; }
        public decimal Qty { get; set; }
        public DateTime? EXP { get; set; }
        public decimal SellingPrice { get; set; }
        public string Description { get; set; }
    }

    public class Vendor { public int Id { get; set; } public string Name { get; set; } }
    public class Item { public int Id { get; set; } public string Name { get; set; } }
    public class Inventory { public int Id { get; set; } public string Name { get; set; } }
}
