// Stand-in for StrangeIoC's [Inject] attribute: marks the public settable properties that an Injector fills by type.
using System;

[AttributeUsage(AttributeTargets.Property)]
public class InjectAttribute : Attribute
{
}
