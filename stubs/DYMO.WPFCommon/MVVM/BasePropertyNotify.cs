// Stand-in for the maker's WPF helper library (DYMO.WPFCommon): base class for bindable objects.
using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace DYMO.WPFCommon.MVVM
{
    /// <summary>
    /// Implements INotifyPropertyChanged; derived classes raise PropertyChanged through OnPropertyChanged.
    /// </summary>
    public class BasePropertyNotify : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Raises PropertyChanged for the property named by the expression, e.g. () => Name.
        /// </summary>
        protected void OnPropertyChanged<T>(Expression<Func<T>> property)
        {
            MemberExpression member = property.Body as MemberExpression;
            if (member == null)
            {
                throw new ArgumentException("The expression must name a property.", "property");
            }
            OnPropertyChanged(member.Member.Name);
        }
    }
}
