// Stand-in for the RIA Services client (System.ServiceModel.DomainServices.Client and
// .ApplicationServices): entities with their validation and identity, entity sets and containers,
// and a domain context whose loads run on the dispatcher and read the web part's answer to
// GET <service>/<query>, the entities written by DataContractSerializer.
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

namespace System.ComponentModel.DataAnnotations {
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class RoundtripOriginalAttribute : Attribute {
    }
}

namespace System.ServiceModel.DomainServices.Client {
    [DataContract]
    public abstract class Entity : INotifyPropertyChanged {
        internal bool IsAttached;

        public event PropertyChangedEventHandler PropertyChanged;

        public abstract object GetIdentity();

        // A member that is not editable may only get its first value, before the entity is in a set;
        // then the value must pass the member's validation attributes.
        protected void ValidateProperty(string propertyName, object value) {
            EditableAttribute editable = (EditableAttribute)Attribute.GetCustomAttribute(GetType().GetProperty(propertyName), typeof(EditableAttribute));
            if (editable != null && !editable.AllowEdit && (IsAttached || !editable.AllowInitialValue)) {
                throw new InvalidOperationException("The member " + propertyName + " can't be changed.");
            }
            Validator.ValidateProperty(value, new ValidationContext(this, null, null) { MemberName = propertyName });
        }

        protected void RaisePropertyChanged(string propertyName) {
            if (PropertyChanged != null) {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    public sealed class EntityKey {
        private readonly object[] values;

        private EntityKey(object[] values) {
            this.values = values;
        }

        public static EntityKey Create(params object[] keyValues) {
            return new EntityKey(keyValues);
        }

        public override bool Equals(object obj) {
            EntityKey other = obj as EntityKey;
            return other != null && values.SequenceEqual(other.values);
        }

        public override int GetHashCode() {
            return values.Aggregate(17, (hash, value) => hash * 31 + value.GetHashCode());
        }
    }

    public enum EntitySetOperations {
        None = 0
    }

    public sealed class EntitySet<TEntity> : IEnumerable<TEntity> where TEntity : Entity {
        private readonly Dictionary<object, TEntity> entities = new Dictionary<object, TEntity>();

        internal TEntity Attach(TEntity entity) {
            TEntity held;
            if (entities.TryGetValue(entity.GetIdentity(), out held)) {
                return held;
            }
            entity.IsAttached = true;
            entities.Add(entity.GetIdentity(), entity);
            return entity;
        }

        public IEnumerator<TEntity> GetEnumerator() {
            return entities.Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() {
            return GetEnumerator();
        }
    }

    public abstract class EntityContainer {
        private readonly Dictionary<Type, object> sets = new Dictionary<Type, object>();

        // Only None is asked for: the client adds, edits and removes nothing.
        protected void CreateEntitySet<TEntity>(EntitySetOperations supportedOperations) where TEntity : Entity {
            // The operations argument is not kept in this stub, whereas RIA Services stores it on
            // the set, where it decides which adds, edits and removes the set allows.
            sets.Add(typeof(TEntity), new EntitySet<TEntity>());
        }

        public EntitySet<TEntity> GetEntitySet<TEntity>() where TEntity : Entity {
            return (EntitySet<TEntity>)sets[typeof(TEntity)];
        }
    }

    public abstract class DomainContext {
        private readonly DomainClient domainClient;
        private EntityContainer entityContainer;

        protected DomainContext(DomainClient domainClient) {
            this.domainClient = domainClient;
        }

        protected EntityContainer EntityContainer {
            get { return entityContainer = entityContainer ?? CreateEntityContainer(); }
        }

        protected abstract EntityContainer CreateEntityContainer();

        protected void ValidateMethod(string methodName, IDictionary<string, object> parameters) {
            foreach (ParameterInfo parameter in GetType().GetMethod(methodName).GetParameters()) {
                Validator.ValidateValue(parameters[parameter.Name], new ValidationContext(this, null, null) { MemberName = parameter.Name }, parameter.GetCustomAttributes(typeof(ValidationAttribute), true).Cast<ValidationAttribute>());
            }
        }

        protected EntityQuery<TEntity> CreateQuery<TEntity>(string queryName, IDictionary<string, object> parameters, bool hasSideEffects, bool isComposable) where TEntity : Entity {
            // Only the query name is kept here, so parameters, side effects and composability
            // never reach the server; in RIA Services the query keeps them and the parameters go
            // out with the request.
            return new EntityQuery<TEntity> { QueryName = queryName };
        }

        // A failed load calls back with no entities, then raises its error.
        public LoadOperation<TEntity> Load<TEntity>(EntityQuery<TEntity> query, Action<LoadOperation<TEntity>> callback, object userState) where TEntity : Entity {
            LoadOperation<TEntity> operation = new LoadOperation<TEntity>();
            // The whole load, including the blocking download, runs as one dispatcher item here,
            // while RIA Services sends the request in the background and completes the operation
            // on the UI thread.
            System.Windows.Deployment.Current.Dispatcher.BeginInvoke(() => {
                Exception error = null;
                try {
                    foreach (TEntity entity in domainClient.Query<TEntity>(query.QueryName)) {
                        operation.Loaded.Add(EntityContainer.GetEntitySet<TEntity>().Attach(entity));
                    }
                }
                catch (Exception exception) {
                    error = new InvalidOperationException("Load operation failed for query '" + query.QueryName + "'. " + exception.Message, exception);
                }
                callback(operation);
                if (error != null) {
                    // The operation here has no error to read or mark as handled, so every failure
                    // is thrown after the callback; in RIA Services the callback can mark the
                    // error handled, and only an unhandled one is thrown.
                    throw error;
                }
            });
            return operation;
        }
    }

    public sealed class EntityQuery<TEntity> where TEntity : Entity {
        internal string QueryName;
    }

    public sealed class LoadOperation<TEntity> where TEntity : Entity {
        internal readonly List<TEntity> Loaded = new List<TEntity>();

        public IEnumerable<TEntity> Entities { get { return Loaded; } }
    }

    public abstract class DomainClient {
        internal abstract TEntity[] Query<TEntity>(string queryName);
    }

    public sealed class WebDomainClient<TContract> : DomainClient where TContract : class {
        private readonly Uri serviceUri;

        public WebDomainClient(Uri serviceUri) {
            this.serviceUri = serviceUri;
        }

        internal override TEntity[] Query<TEntity>(string queryName) {
            Uri service = serviceUri.IsAbsoluteUri ? serviceUri : new Uri(System.Windows.Deployment.Current.SiteOfOrigin, serviceUri);
            using (WebClient client = new WebClient())
            using (Stream reply = client.OpenRead(service + "/" + queryName)) {
                return (TEntity[])new DataContractSerializer(typeof(TEntity[])).ReadObject(reply);
            }
        }
    }

    // Named by the service contract only.
    public sealed class QueryResult<T> {
    }

    public sealed class DomainServiceFault {
    }
}

namespace System.ServiceModel.DomainServices.Client.ApplicationServices {
    public abstract class WebContextBase {
        protected WebContextBase() {
            Current = this;
        }

        public static WebContextBase Current { get; private set; }
    }
}
