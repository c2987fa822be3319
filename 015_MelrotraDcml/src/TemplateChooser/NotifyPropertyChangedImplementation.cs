/*
 * Gives view models a base for property-change notification, raising PropertyChanged from a name,
 * from prebuilt event args, or from a lambda such as x => x.Title. The static helpers unwrap the
 * lambda's expression tree to reach the property's PropertyInfo and name, and every
 * OnPropertyChanged overload funnels into the virtual one that invokes the event.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Reflection;
using System.Xml.Serialization;

namespace Melrotra.Dcml.TemplateChooser
{
    [Serializable]
    public abstract class NotifyPropertyChangedImplementation : INotifyPropertyChanged
    {
        #region Implementation

        /// <summary>
        /// The attribute targets the compiler-generated delegate field, so subscribers are left out
        /// of serialization.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Protected

        protected static PropertyChangedEventArgs CreatePropertyChangedEventArgs<TViewModel>(Expression<Func<TViewModel, object>> propertyExpression)
            where TViewModel : NotifyPropertyChangedImplementation
        {
            return new PropertyChangedEventArgs(GetPropertyName(propertyExpression));
        }

        protected static string GetPropertyName<TViewModel, TProperty>(Expression<Func<TViewModel, TProperty>> propertyExpression)
            where TViewModel : INotifyPropertyChanged
        {
            return GetPropertyInfo(propertyExpression).Name;
        }

        protected static PropertyInfo GetPropertyInfo<TViewModel, TProperty>(Expression<Func<TViewModel, TProperty>> propertyExpression)
            where TViewModel : INotifyPropertyChanged
        {
            var lambda = (LambdaExpression)propertyExpression;
            // A value-type property lambda typed as returning object, such as x => x.Count for an
            // int, gets a Convert node around the member access, so the member sits in its
            // operand.
            var memberExpression = lambda.Body is UnaryExpression ? (MemberExpression)((UnaryExpression)lambda.Body).Operand : (MemberExpression)lambda.Body;
            // Throws InvalidCastException when the selected member is a field rather than a
            // property.
            return (PropertyInfo)memberExpression.Member;
        }

        protected PropertyInfo GetPropertyInfo(string propertyName) => GetType().GetProperty(propertyName);

        /// <summary>
        /// Virtual so subclasses can intercept every notification; the null-conditional skips
        /// raising when nobody subscribed.
        /// </summary>
        protected virtual void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
        {
            PropertyChanged?.Invoke(this, eventArgs);
        }

        protected void OnPropertyChanged(string propertyName)
        {
            OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }

        protected void OnPropertyChanged<TProperty>(Expression<Func<TProperty>> changedProperty)
        {
            OnPropertyChanged(changedProperty.GetMemberInfo().Name);
        }

        #endregion
    }
}
