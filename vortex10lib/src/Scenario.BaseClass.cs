using System;
using System.CodeDom.Compiler;

namespace vortex10lib
{
    public partial class Scenario : System.Object
    {
    }
}
