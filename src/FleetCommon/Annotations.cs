using System;

namespace FleetCommon.Annotations
{
	// Marks a method that raises INotifyPropertyChanged.PropertyChanged for the property it is given.
	[AttributeUsage(AttributeTargets.Method)]
	public sealed class NotifyPropertyChangedInvocatorAttribute : Attribute
	{
	}
}
