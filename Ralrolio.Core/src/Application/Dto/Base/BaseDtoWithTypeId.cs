using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.Serialization;

namespace Ralrolio.Core.Application.Dto.Base
{
    /// <summary>
    /// Base of the DTOs: the key, change notification and tracking for the screens, and
    /// validation of the data annotations of the DTO and of the DTOs it carries (ToValidate).
    /// </summary>
    [DataContract]
    [Serializable]
    public abstract class BaseDtoWithTypeId<TId> : INotifyPropertyChanged, IDataErrorInfo
    {
        [NonSerialized]
        private PropertyChangedEventHandler propertyChanged;
        private readonly IDictionary<string, IList<string>> customErrors = new Dictionary<string, IList<string>>();
        private bool isNotifying = true;
        private bool trackChanges;
        private string error;

        protected BaseDtoWithTypeId()
        {
        }

        [DataMember]
        public TId Id { get; set; }

        /// <summary>
        /// True while the DTO stands for an entity not stored yet.
        /// </summary>
        public virtual bool IsNew
        {
            get { return Id == null || Id.Equals(default(TId)); }
        }

        public bool IsNotifying
        {
            get { return isNotifying; }
            set { isNotifying = value; }
        }

        /// <summary>
        /// True once a property changed while changes were tracked.
        /// </summary>
        public bool HasChanges { get; private set; }

        /// <summary>
        /// Whether a DTO carried by this one has changes; DTOs with children override it.
        /// </summary>
        public virtual bool AggregatesHasChanges
        {
            get { return false; }
        }

        public bool HasChangesWithAggregates
        {
            get { return HasChanges || AggregatesHasChanges; }
        }

        /// <summary>
        /// The name of the entity the DTO stands for: its type name without the Dto ending.
        /// </summary>
        public virtual string EntityName
        {
            get
            {
                string name = GetType().Name;
                return name.EndsWith("Dto", StringComparison.Ordinal) ? name.Substring(0, name.Length - 3) : name;
            }
        }

        /// <summary>
        /// The text that names this object in messages to the user (e.g. before deleting it);
        /// <see cref="object.ToString"/> unless a DTO says more.
        /// </summary>
        public virtual string ToStringObject()
        {
            return ToString();
        }

        /// <summary>
        /// The DTOs validated with this one: itself, plus the children a DTO adds by overriding.
        /// </summary>
        public virtual IList<BaseDtoWithTypeId<int>> ToValidate
        {
            get
            {
                var result = new List<BaseDtoWithTypeId<int>>();
                var self = this as BaseDtoWithTypeId<int>;
                if (self != null) result.Add(self);
                return result;
            }
        }

        public bool IsValid
        {
            get
            {
                Validate();
                return string.IsNullOrEmpty(error);
            }
        }

        /// <summary>
        /// The messages of the last validation, one a line.
        /// </summary>
        public string Error
        {
            get { return error; }
        }

        public string this[string columnName]
        {
            get { return string.Join(Environment.NewLine, PropertyErrors(columnName)); }
        }

        public event PropertyChangedEventHandler PropertyChanged
        {
            add { propertyChanged += value; }
            remove { propertyChanged -= value; }
        }

        /// <summary>
        /// Validates this DTO and those of ToValidate; the messages are left in Error.
        /// </summary>
        public void Validate()
        {
            var messages = new List<string>();
            foreach (BaseDtoWithTypeId<int> dto in ToValidate.Where(d => d != null).Distinct())
                messages.AddRange(dto.OwnErrors());
            error = string.Join(Environment.NewLine, messages);
        }

        /// <summary>
        /// Adds to <paramref name="validationResults"/> the data-annotation errors of
        /// <paramref name="dto"/>; DTOs with rules of their own extend it.
        /// </summary>
        public virtual void Validate(BaseDtoWithTypeId<int> dto, List<ValidationResult> validationResults)
        {
            Validator.TryValidateObject(dto, new ValidationContext(dto, null, null), validationResults, true);
        }

        /// <summary>
        /// Validates this DTO and those of ToValidate: the messages of each property that has
        /// errors, by property name (the DTO's own errors under the empty name).
        /// </summary>
        public Dictionary<string, List<string>> GetValidate()
        {
            var result = new Dictionary<string, List<string>>();
            foreach (BaseDtoWithTypeId<int> dto in ToValidate.Where(d => d != null).Distinct())
            {
                var results = new List<ValidationResult>();
                dto.Validate(dto, results);
                foreach (ValidationResult validation in results)
                    foreach (string member in validation.MemberNames.DefaultIfEmpty(string.Empty))
                        Messages(result, member).Add(validation.ErrorMessage);
                foreach (KeyValuePair<string, IList<string>> custom in dto.customErrors)
                    Messages(result, custom.Key).AddRange(custom.Value);
            }
            return result;
        }

        public void AddError(string propertyName, string message)
        {
            IList<string> messages;
            if (!customErrors.TryGetValue(propertyName, out messages)) customErrors[propertyName] = messages = new List<string>();
            if (!messages.Contains(message)) messages.Add(message);
            NotifyOfPropertyChange(propertyName);
        }

        public void AddError(string message)
        {
            AddError(string.Empty, message);
        }

        public void RemoveErrors(string propertyName)
        {
            if (customErrors.Remove(propertyName)) NotifyOfPropertyChange(propertyName);
        }

        public virtual void NotifyOfPropertyChange(string propertyName)
        {
            if (trackChanges) HasChanges = true;
            if (!isNotifying) return;
            PropertyChangedEventHandler handler = propertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }

        public void NotifyOfPropertyChange<TProperty>(Expression<Func<TProperty>> property)
        {
            var member = property.Body as MemberExpression;
            NotifyOfPropertyChange(member != null ? member.Member.Name : string.Empty);
        }

        /// <summary>
        /// Handler for the CollectionChanged of a child collection: the DTO changed.
        /// </summary>
        protected virtual void NotifyCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (trackChanges) HasChanges = true;
        }

        public void SetPropertyChanged(PropertyChangedEventHandler handler)
        {
            propertyChanged += handler;
        }

        public void UnsetPropertyChanged(PropertyChangedEventHandler handler)
        {
            propertyChanged -= handler;
        }

        public void EnableTrackChanges()
        {
            trackChanges = true;
        }

        public void DisableTrackChanges()
        {
            trackChanges = false;
        }

        public void EnableNotifying()
        {
            isNotifying = true;
        }

        public void DisableNotifying()
        {
            isNotifying = false;
        }

        public void SetHasChanges(bool hasChanges)
        {
            HasChanges = hasChanges;
        }

        private static List<string> Messages(Dictionary<string, List<string>> messages, string propertyName)
        {
            List<string> list;
            if (!messages.TryGetValue(propertyName, out list)) messages[propertyName] = list = new List<string>();
            return list;
        }

        private IEnumerable<string> OwnErrors()
        {
            var results = new List<ValidationResult>();
            var self = this as BaseDtoWithTypeId<int>;
            if (self != null) Validate(self, results);
            else Validator.TryValidateObject(this, new ValidationContext(this, null, null), results, true);
            return results.Select(r => r.ErrorMessage).Concat(customErrors.Values.SelectMany(m => m));
        }

        private IEnumerable<string> PropertyErrors(string propertyName)
        {
            var results = new List<ValidationResult>();
            var property = GetType().GetProperty(propertyName);
            if (property != null && property.GetIndexParameters().Length == 0)
            {
                var context = new ValidationContext(this, null, null) { MemberName = propertyName };
                Validator.TryValidateProperty(property.GetValue(this, null), context, results);
            }
            IList<string> custom;
            return results.Select(r => r.ErrorMessage).Concat(customErrors.TryGetValue(propertyName, out custom) ? custom : Enumerable.Empty<string>());
        }
    }
}
