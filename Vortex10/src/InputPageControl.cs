/*
 * Declares an interface whose only member, UpdateVPJ, takes no arguments and returns a bool.
 */
using System.Windows.Forms;
using C1.Win.C1Chart;
using C1.Win.C1FlexGrid;

namespace Vortex10
{
    interface InputPageControl
    {
        bool UpdateVPJ();
    }
}
