// Stand-in for the RIA Services client (System.ServiceModel.DomainServices.Client and its
// ApplicationServices): entities with change tracking and validation, entity sets, and domain
// contexts that load and submit through the web host, one operation at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.Serialization;
using System.ServiceModel.Web;
using System.Windows;

namespace System.ServiceModel.DomainServices.Client
{
    public enum EntityState
    {
        Detached,
        Unmodified,
        Modified,
        New,
        Deleted
    }

    [DataContract(Namespace = "DomainServices")]
    public abstract class Entity : INotifyPropertyChanged
    {
        private bool applyingState;

        public event PropertyChangedEventHandler PropertyChanged;

        public EntityState EntityState { get; internal set; }

        internal Entity Original { get; private set; }

        public abstract object GetIdentity();

        /// <summary>
        /// The first change of an unmodified entity keeps its data members, the [RoundtripOriginal] ones
        /// among them, as the original that a submit sends back.
        /// </summary>
        protected void RaiseDataMemberChanging(string propertyName)
        {
            if (this.EntityState == EntityState.Unmodified && !this.applyingState)
            {
                this.Original = (Entity)Activator.CreateInstance(this.GetType());
                this.Original.ApplyState(this);
                this.EntityState = EntityState.Modified;
            }
        }

        protected void RaiseDataMemberChanged(string propertyName)
        {
            this.RaisePropertyChanged(propertyName);
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Checks the property's DataAnnotations; a member marked [Editable(false)] may only get its
        /// initial value, before the entity is loaded or saved.
        /// </summary>
        protected void ValidateProperty(string propertyName, object value)
        {
            if (this.applyingState)
            {
                return;
            }
            PropertyInfo property = this.GetType().GetProperty(propertyName);
            var editable = (EditableAttribute)Attribute.GetCustomAttribute(property, typeof(EditableAttribute));
            if (editable != null && !editable.AllowEdit && !(editable.AllowInitialValue && (this.EntityState == EntityState.New || this.EntityState == EntityState.Detached)))
            {
                throw new ValidationException("The " + propertyName + " field cannot be changed.");
            }
            Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = propertyName });
        }

        /// <summary>
        /// Copies the data members of another instance, without validation or change tracking.
        /// </summary>
        internal void ApplyState(Entity source)
        {
            this.applyingState = true;
            foreach (PropertyInfo property in this.GetType().GetProperties().Where(p => p.IsDefined(typeof(DataMemberAttribute), true)))
            {
                property.SetValue(this, property.GetValue(source, null), null);
            }
            this.applyingState = false;
        }

        internal void AcceptChanges()
        {
            this.EntityState = EntityState.Unmodified;
            this.Original = null;
        }

        [OnDeserializing]
        private void OnDeserializing(StreamingContext context)
        {
            this.applyingState = true;
        }

        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            this.applyingState = false;
        }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public sealed class RoundtripOriginalAttribute : Attribute
    {
    }

    [Flags]
    public enum EntitySetOperations
    {
        None = 0,
        Add = 1,
        Edit = 2,
        Remove = 4,
        All = Add | Edit | Remove
    }

    public abstract class EntitySet : IEnumerable
    {
        private readonly List<Entity> entities = new List<Entity>();
        private readonly List<Entity> removed = new List<Entity>();
        private readonly Dictionary<object, Entity> identities = new Dictionary<object, Entity>();
        private readonly EntitySetOperations operations;

        internal EntitySet(EntitySetOperations operations)
        {
            this.operations = operations;
        }

        internal IEnumerable<Entity> Changes
        {
            get { return this.entities.Where(e => e.EntityState != EntityState.Unmodified).Concat(this.removed).ToList(); }
        }

        public void Add(Entity entity)
        {
            this.Require(EntitySetOperations.Add);
            entity.EntityState = EntityState.New;
            this.entities.Add(entity);
        }

        /// <summary>
        /// A new entity simply leaves the set; any other becomes a pending delete.
        /// </summary>
        public void Remove(Entity entity)
        {
            this.Require(EntitySetOperations.Remove);
            // If the entity is not in the set, this stub still marks it Deleted and queues it for
            // the submit, unlike RIA Services, which throws InvalidOperationException.
            this.entities.Remove(entity);
            if (entity.EntityState == EntityState.New)
            {
                entity.EntityState = EntityState.Detached;
            }
            else
            {
                entity.EntityState = EntityState.Deleted;
                this.removed.Add(entity);
            }
        }

        public IEnumerator GetEnumerator()
        {
            return this.entities.GetEnumerator();
        }

        /// <summary>
        /// A loaded entity already held under the same identity keeps the instance that is there.
        /// </summary>
        internal void Load(Entity entity)
        {
            if (!this.identities.ContainsKey(entity.GetIdentity()))
            {
                entity.EntityState = EntityState.Unmodified;
                this.identities.Add(entity.GetIdentity(), entity);
                this.entities.Add(entity);
            }
        }

        /// <summary>
        /// Takes the values the server stored for an entity of a successful submit.
        /// </summary>
        internal void Accept(Entity entity, Entity stored)
        {
            if (entity.EntityState == EntityState.Deleted)
            {
                this.removed.Remove(entity);
                this.identities.Remove(entity.GetIdentity());
                entity.EntityState = EntityState.Detached;
                return;
            }
            entity.ApplyState(stored);
            entity.AcceptChanges();
            this.identities[entity.GetIdentity()] = entity;
        }

        private void Require(EntitySetOperations operation)
        {
            if ((this.operations & operation) == 0)
            {
                throw new NotSupportedException(operation + " is not allowed on this entity set.");
            }
        }
    }

    public sealed class EntitySet<TEntity> : EntitySet, IEnumerable<TEntity> where TEntity : Entity
    {
        internal EntitySet(EntitySetOperations operations)
            : base(operations)
        {
        }

        public new IEnumerator<TEntity> GetEnumerator()
        {
            foreach (TEntity entity in (IEnumerable)this)
            {
                yield return entity;
            }
        }
    }

    public abstract class EntityContainer
    {
        private readonly Dictionary<Type, EntitySet> entitySets = new Dictionary<Type, EntitySet>();

        internal IEnumerable<EntitySet> EntitySets
        {
            get { return this.entitySets.Values; }
        }

        public EntitySet<TEntity> GetEntitySet<TEntity>() where TEntity : Entity
        {
            return (EntitySet<TEntity>)this.GetEntitySet(typeof(TEntity));
        }

        internal EntitySet GetEntitySet(Type entityType)
        {
            return this.entitySets[entityType];
        }

        protected void CreateEntitySet<TEntity>(EntitySetOperations supportedOperations) where TEntity : Entity
        {
            this.entitySets.Add(typeof(TEntity), new EntitySet<TEntity>(supportedOperations));
        }
    }

    public abstract class EntityQuery
    {
        internal EntityQuery(string queryName, Type entityType)
        {
            this.QueryName = queryName;
            this.EntityType = entityType;
        }

        public string QueryName { get; private set; }

        public Type EntityType { get; private set; }
    }

    public sealed class EntityQuery<TEntity> : EntityQuery where TEntity : Entity
    {
        internal EntityQuery(string queryName)
            : base(queryName, typeof(TEntity))
        {
        }
    }

    public abstract class DomainContext
    {
        private EntityContainer entityContainer;

        protected DomainContext(DomainClient domainClient)
        {
            this.DomainClient = domainClient;
        }

        public DomainClient DomainClient { get; private set; }

        public EntityContainer EntityContainer
        {
            get { return this.entityContainer ?? (this.entityContainer = this.CreateEntityContainer()); }
        }

        protected abstract EntityContainer CreateEntityContainer();

        protected EntityQuery<TEntity> CreateQuery<TEntity>(string queryName, IDictionary<string, object> parameters, bool hasSideEffects, bool isComposable) where TEntity : Entity
        {
            // The parameters and both flags are ignored in this stub, so the query carries only
            // its name and entity type, unlike RIA Services, which sends the parameters with the
            // query.
            return new EntityQuery<TEntity>(queryName);
        }

        /// <summary>
        /// Checks the arguments of a method of this context against the DataAnnotations on its parameters.
        /// </summary>
        protected void ValidateMethod(string methodName, IDictionary<string, object> parameters)
        {
            foreach (ParameterInfo parameter in this.GetType().GetMethod(methodName).GetParameters())
            {
                Validator.ValidateValue(parameters[parameter.Name], new ValidationContext(this, null, null) { MemberName = parameter.Name }, parameter.GetCustomAttributes(typeof(ValidationAttribute), true).Cast<ValidationAttribute>());
            }
        }

        /// <summary>
        /// Runs to the end before it returns and gives back nothing in this stub, unlike RIA
        /// Services, whose Load is asynchronous and returns a LoadOperation. A failing request
        /// throws here instead.
        /// </summary>
        public void Load(EntityQuery query)
        {
            EntitySet entitySet = this.EntityContainer.GetEntitySet(query.EntityType);
            foreach (Entity entity in this.DomainClient.Query(query))
            {
                entitySet.Load(entity);
            }
        }

        /// <summary>
        /// Sends the pending inserts, updates and deletes of every set and takes the server's answer.
        /// </summary>
        public void SubmitChanges()
        {
            // Synchronous and void in this stub, unlike RIA Services, whose SubmitChanges returns
            // a SubmitOperation and completes later. A server fault therefore reaches the caller
            // as the InvalidOperationException thrown by WebDomainClient.
            var changes = this.EntityContainer.EntitySets.SelectMany(s => s.Changes.Select(e => new { Set = s, Entity = e })).ToList();
            if (changes.Count == 0)
            {
                return;
            }
            var entries = changes.Select((c, i) => new ChangeSetEntry
            {
                Id = i,
                Operation = c.Entity.EntityState == EntityState.New ? DomainOperation.Insert : c.Entity.EntityState == EntityState.Deleted ? DomainOperation.Delete : DomainOperation.Update,
                Entity = c.Entity,
                OriginalEntity = c.Entity.Original
            });
            foreach (ChangeSetEntry result in this.DomainClient.Submit(entries.ToList()))
            {
                changes[result.Id].Set.Accept(changes[result.Id].Entity, (Entity)result.Entity);
            }
        }
    }

    public abstract class DomainClient
    {
        public abstract IEnumerable<Entity> Query(EntityQuery query);

        public abstract IEnumerable<ChangeSetEntry> Submit(IEnumerable<ChangeSetEntry> changeSet);
    }

    /// <summary>
    /// Calls &lt;service&gt;/&lt;Operation&gt; over HTTP, a relative service address resolved against the
    /// application's source address: GET where the contract's Begin method carries
    /// [WebGet], else POST. A fault answer becomes an exception with the server's message.
    /// </summary>
    public sealed class WebDomainClient<TContract> : DomainClient where TContract : class
    {
        public WebDomainClient(Uri serviceUri)
        {
            this.ServiceUri = serviceUri;
        }

        public Uri ServiceUri { get; private set; }

        public override IEnumerable<Entity> Query(EntityQuery query)
        {
            object result = this.Invoke(query.QueryName, null);
            return ((IEnumerable)result.GetType().GetProperty("RootResults").GetValue(result, null)).Cast<Entity>();
        }

        public override IEnumerable<ChangeSetEntry> Submit(IEnumerable<ChangeSetEntry> changeSet)
        {
            return (IEnumerable<ChangeSetEntry>)this.Invoke("SubmitChanges", changeSet);
        }

        private object Invoke(string operation, object body)
        {
            Type contract = typeof(TContract);
            Type[] entityTypes = contract.GetMethods().Select(m => m.ReturnType).Where(t => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(QueryResult<>)).Select(t => t.GetGenericArguments()[0]).ToArray();
            Uri service = this.ServiceUri.IsAbsoluteUri ? this.ServiceUri : new Uri(Application.Current.Host.Source, this.ServiceUri);
            // Messages go as DataContract XML over a blocking WebRequest in this stub, unlike RIA
            // Services' WebDomainClient, which works asynchronously through a WCF channel.
            WebRequest request = WebRequest.Create(service + "/" + operation);
            if (!contract.GetMethod("Begin" + operation).IsDefined(typeof(WebGetAttribute), false))
            {
                request.Method = "POST";
                using (Stream stream = request.GetRequestStream())
                {
                    new DataContractSerializer(body.GetType(), entityTypes).WriteObject(stream, body);
                }
            }
            try
            {
                using (WebResponse response = request.GetResponse())
                {
                    return new DataContractSerializer(contract.GetMethod("End" + operation).ReturnType, entityTypes).ReadObject(response.GetResponseStream());
                }
            }
            catch (WebException e) when (e.Response != null)
            {
                var fault = (DomainServiceFault)new DataContractSerializer(typeof(DomainServiceFault)).ReadObject(e.Response.GetResponseStream());
                throw new InvalidOperationException(fault.ErrorMessage, e);
            }
        }
    }

    [DataContract(Name = "QueryResultOf{0}", Namespace = "DomainServices")]
    public sealed class QueryResult<T>
    {
        /// <summary>
        /// Only the root results are kept in this stub, unlike RIA Services, whose QueryResult also
        /// carries included results and a total count.
        /// </summary>
        [DataMember]
        public IEnumerable<T> RootResults { get; set; }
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

    [DataContract(Namespace = "DomainServices")]
    public sealed class DomainServiceFault
    {
        /// <summary>
        /// Only the message is read in this stub. RIA Services' fault also carries an error code
        /// and the operation's errors.
        /// </summary>
        [DataMember]
        public string ErrorMessage { get; set; }
    }
}

namespace System.ServiceModel.DomainServices.Client.ApplicationServices
{
    public abstract class WebContextBase
    {
        /// <summary>
        /// The context made last is the application's.
        /// </summary>
        protected WebContextBase()
        {
            Current = this;
        }

        public static WebContextBase Current { get; private set; }
    }
}
