// Stand-in for the RIA Services server (System.ServiceModel.DomainServices.Server, .Hosting and
// .EntityFramework): only what the web project's domain services and the web host call.
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Core.Objects;
using System.Linq;
using System.Runtime.Serialization;
using System.ServiceModel.DomainServices.Server;

namespace System.ServiceModel.DomainServices.Server
{
    public abstract class DomainService : IDisposable
    {
        public ChangeSet ChangeSet { get; private set; }

        /// <summary>
        /// Calls the Insert, Update or Delete method of each entry's entity type, then persists them.
        /// </summary>
        public void Submit(ChangeSet changeSet)
        {
            this.ChangeSet = changeSet;
            foreach (ChangeSetEntry entry in changeSet.ChangeSetEntries)
            {
                this.GetType().GetMethod(entry.Operation + entry.Entity.GetType().Name).Invoke(this, new[] { entry.Entity });
            }
            this.PersistChangeSet();
        }

        protected virtual void PersistChangeSet()
        {
        }

        public virtual void Dispose()
        {
        }
    }

    public sealed class ChangeSet
    {
        public ChangeSet(IEnumerable<ChangeSetEntry> changeSetEntries)
        {
            this.ChangeSetEntries = changeSetEntries;
        }

        public IEnumerable<ChangeSetEntry> ChangeSetEntries { get; private set; }

        public TEntity GetOriginal<TEntity>(TEntity clientEntity) where TEntity : class
        {
            return (TEntity)this.ChangeSetEntries.First(e => e.Entity == clientEntity).OriginalEntity;
        }
    }

    [DataContract(Namespace = "DomainServices")]
    public sealed class ChangeSetEntry
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public DomainOperation Operation { get; set; }

        [DataMember]
        public object Entity { get; set; }

        [DataMember]
        public object OriginalEntity { get; set; }
    }

    [DataContract(Namespace = "DomainServices")]
    public enum DomainOperation
    {
        [EnumMember] None,
        [EnumMember] Insert,
        [EnumMember] Update,
        [EnumMember] Delete
    }
}

namespace System.ServiceModel.DomainServices.Hosting
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class EnableClientAccessAttribute : Attribute
    {
    }
}

namespace System.ServiceModel.DomainServices.EntityFramework
{
    public abstract class LinqToEntitiesDomainService<TContext> : DomainService where TContext : ObjectContext, new()
    {
        private TContext objectContext;

        /// <summary>
        /// Made by the context's own default constructor, so from the configured connection string.
        /// </summary>
        protected TContext ObjectContext
        {
            get
            {
                if (this.objectContext == null)
                {
                    this.objectContext = new TContext();
                }
                return this.objectContext;
            }
        }

        protected override void PersistChangeSet()
        {
            this.ObjectContext.SaveChanges();
        }

        public override void Dispose()
        {
            if (this.objectContext != null)
            {
                this.objectContext.Dispose();
            }
        }
    }

    public static class ObjectContextExtensions
    {
        /// <summary>
        /// Only the key travels back as original, so every member of the current entity is written.
        /// </summary>
        public static void AttachAsModified<TEntity>(this ObjectSet<TEntity> objectSet, TEntity current, TEntity original) where TEntity : class
        {
            objectSet.Attach(current);
            objectSet.Context.ObjectStateManager.ChangeObjectState(current, EntityState.Modified);
        }
    }
}
