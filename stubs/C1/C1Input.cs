// Stand-in for the ComponentOne C1Button (C1.Win.C1Input) and the C1Chart3D namespace, written from
// the project's callers: a plain Button that the designer can cast to ISupportInitialize.
using System.ComponentModel;
using System.Windows.Forms;

namespace C1.Win.C1Input
{
    public class C1Button : Button, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace C1.Win.C1Chart3D
{
    // The callers only name this namespace in using lines; a namespace needs a type to exist.
    internal static class Chart3DNamespace { }
}
