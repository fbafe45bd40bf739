/*
 * Entity Framework Core context that exposes invoices, inventory movements and menu items as
 * tables, and also serves as the IUnitOfWork.
 */
using Microsoft.EntityFrameworkCore;

namespace Entities
{
    /// <summary>
    /// Has no members; the container resolves it to the same scoped context.
    /// </summary>
    public interface IUnitOfWork { }

    public class LorrotecErpContext : DbContext, IUnitOfWork
    {
        public LorrotecErpContext(DbContextOptions<LorrotecErpContext> options) : base(options) { }

        public DbSet<PurchaseInvoice> PurchaseInvoices { get; set; }
        public DbSet<InventoryMovement> InventoryMovements { get; set; }
        public DbSet<MenuItem> MenuItems { get; set; }
    }
}
