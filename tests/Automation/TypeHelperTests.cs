/*
 * Checks the PellaDex.CodeToolKit reflection extensions that render C# signatures for methods,
 * properties, events and fields. The bool argument picks short System names such as Int32 or full
 * ones such as System.Int32. The event assertions show it shortens only the outer type, so a
 * generic argument stays fully named either way.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using PellaDex.CodeToolKit;
using Xunit;

namespace Tests.Automation
{
    public class TypeHelperTests
    {
        /// <summary>
        /// Abstract so it can declare an abstract member. It gives one member of each kind the
        /// renderers distinguish.
        /// </summary>
        abstract class Sample
        {
            public void Plain(int count) { }
            public virtual string Virtual() { return null; }
            public override string ToString() { return null; }
            protected abstract void Abstract();
            public T Generic<T>(ref T value, out string text) { text = null; return value; }
            public string Narrow { get; private set; }
            public event EventHandler<CancelEventArgs> Closing { add { } remove { } }
            public static int Count = 0;
        }

        /// <summary>
        /// Searches public and non-public instance methods, which is how the protected Abstract is
        /// found.
        /// </summary>
        static string Method(string name, bool suppress)
        {
            return typeof(Sample).GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).GenerateMethodSignatureCSharp(suppress);
        }

        [Fact]
        public void MethodSignaturesFollowTheMethodsKind()
        {
            // An empty parameter list renders as two spaces between the parentheses.
            Assert.Equal("public void Plain( Int32 count )", Method("Plain", true));
            Assert.Equal("public virtual String Virtual(  )", Method("Virtual", true));
            Assert.Equal("public override String ToString(  )", Method("ToString", true));
            // Only the abstract method ends with a semicolon, since it has no body.
            Assert.Equal("protected abstract void Abstract(  );", Method("Abstract", true));
            // The type parameter T is never qualified, so only String changes between the two
            // forms.
            Assert.Equal("public T Generic<T>( ref T value, out String text )", Method("Generic", true));
            Assert.Equal("public T Generic<T>( ref T value, out System.String text )", Method("Generic", false));
            Assert.Equal("public void Plain( System.Int32 count )", Method("Plain", false));
        }

        [Fact]
        public void PropertyEventAndFieldSignatures()
        {
            PropertyInfo narrow = typeof(Sample).GetProperty("Narrow");
            Assert.Equal("public String Narrow", narrow.GeneratePropertySignatureCSharp(true));
            // The private setter is reported as "private". The getter has the property's own
            // access, so it gets null.
            Assert.Equal("private", narrow.GetSetAccessLevelCSharp());
            Assert.Null(narrow.GetGetAccessLevelCSharp());

            EventInfo closing = typeof(Sample).GetEvent("Closing");
            Assert.Equal("public EventHandler<System.ComponentModel.CancelEventArgs> Closing", closing.GenerateEventSignatureCSharp(true));
            Assert.Equal("public System.EventHandler<System.ComponentModel.CancelEventArgs> Closing", closing.GenerateEventSignatureCSharp(false));
            // The handler takes the given name. The raise method is always named RaiseEvent
            // followed by the event name.
            Assert.Equal("public void OnClosing( Object sender, System.ComponentModel.CancelEventArgs e )", closing.GenerateEventHandlerMethodSignatureCSharp(true, "OnClosing"));
            Assert.Equal("public void RaiseEventClosing( Object sender, System.ComponentModel.CancelEventArgs e )", closing.GenerateRaiseEventMethodSignatureCSharp(true));

            // For a field, static comes before the access modifier.
            Assert.Equal("static public Int32 Count", typeof(Sample).GetField("Count").GenerateFieldSignatureCSharp(true));
        }
    }
}
