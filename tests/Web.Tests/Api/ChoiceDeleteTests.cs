using System.Data.Common;
using GalleVan.Data.Entities;
using GalleVan.Data.Infrastructure;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Diagnostics;
using Xunit;

namespace Web.Tests.Api;

public class ChoiceDeleteTests
{
    [Fact]
    public async Task A_choice_deleted_with_its_children_is_deleted_after_them()
    {
        // The parent's key sorts first, as the service's removal list does not.
        var parent = new SlabtributeChoice { ChoiceId = Guid.Parse("00000000-0000-0000-0000-000000000001") };
        var child = new SlabtributeChoice { ChoiceId = Guid.Parse("00000000-0000-0000-0000-000000000002"), ParentChoiceId = parent.ChoiceId };
        using var context = new FirstDelete();
        context.Database.AutoTransactionBehavior = AutoTransactionBehavior.Never;
        context.AttachRange(parent, child);
        // as DeleteChoiceWithChildrenAsync removes them: descendants, then the choice
        context.SlabtributeChoices.RemoveRange(child, parent);

        var sent = (await Assert.ThrowsAsync<DbUpdateException>(() => context.SaveChangesAsync())).InnerException;
        Assert.Equal(child.ChoiceId, Assert.IsType<FirstDelete.Sent>(sent).Command.Parameters[0].Value);
    }

    /// <summary>The API's context with no server: the first command it sends is thrown back.</summary>
    private class FirstDelete() : GalleVanDbContext("Server=127.0.0.1;Database=GalleVan")
    {
        public class Sent(DbCommand command) : Exception { public DbCommand Command { get; } = command; }

        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder) =>
            base.OnConfiguring(optionsBuilder.AddInterceptors(new Capture()));

        private class Capture : DbCommandInterceptor, IDbConnectionInterceptor
        {
            public override DbCommand CommandInitialized(CommandEndEventData eventData, DbCommand result) => throw new Sent(result);

            public ValueTask<InterceptionResult> ConnectionOpeningAsync(DbConnection connection, ConnectionEventData eventData, InterceptionResult result, CancellationToken ct = default) =>
                ValueTask.FromResult(InterceptionResult.Suppress());
        }
    }
}
