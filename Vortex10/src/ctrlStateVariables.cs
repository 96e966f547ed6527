using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using vortex10lib;

namespace Vortex10
{
    public partial class ctrlStateVariables : UserControl, InputPageControl
    {
        Scenario Scene;
        InputPage Ip;
        // The text each state variable cell showed when filled; only cells edited since then are
        // stored, so values copied into the scenario by frmMain are not overwritten.
        Dictionary<string, string> shown = new Dictionary<string, string>();
        // The number of population state variables the PS grid was filled with (SetVals may
        // change Scene.pstates before the grid rows are stored).
        int shownPS;

        public ctrlStateVariables(Scenario scene)
        {
            InitializeComponent();
            Scene = scene;
            Ip = new InputPage(this, scene);
            Ip.GetVals();
            FillGrids();
        }

        /// <summary>
        /// The state variable lists are not bound by InputPage: each grid row is one statevar
        /// (label, then its functions), filled from and stored to the scenario's lists here.
        /// </summary>
        void FillGrids()
        {
            shown.Clear();
            gridGS.Rows.Count = Scene.gstates + 1;
            for (int i = 0; i < Scene.gstates; i++)
                Show(gridGS, i + 1, "GS" + (i + 1), Scene.gsfuncs[i].Label, Scene.gsfuncs[i].InitState, Scene.gsfuncs[i].TransState);
            shownPS = Scene.pstates;
            gridPS.Rows.Count = Scene.nPops * Scene.pstates + 1;
            for (int p = 0; p < Scene.nPops; p++)
                for (int i = 0; i < Scene.pstates; i++)
                {
                    statevar sv = Scene.pops[p].psfuncs[i];
                    Show(gridPS, p * Scene.pstates + i + 1, Scene.pops[p].name + ": PS" + (i + 1), sv.Label, sv.InitState, sv.TransState);
                }
            gridIS.Rows.Count = Scene.istates + 1;
            for (int i = 0; i < Scene.istates; i++)
                Show(gridIS, i + 1, "IS" + (i + 1), Scene.isfuncs[i].Label, Scene.isfuncs[i].InitState, Scene.isfuncs[i].BirthState, Scene.isfuncs[i].TransState);
        }

        void Show(C1FlexGrid g, int r, string head, params object[] vals)
        {
            g[r, 0] = head;
            for (int c = 0; c < vals.Length; c++)
            {
                string s = vals[c] == null ? "" : vals[c].ToString().Trim();
                g[r, c + 1] = s;
                shown[g.Name + r + "," + (c + 1)] = s;
            }
        }

        bool Store(C1FlexGrid g, int r, statevar sv)
        {
            bool changed = false;
            for (int c = 1; c < g.Cols.Count; c++)
            {
                string s = g[r, c] == null ? "" : g[r, c].ToString().Trim();
                if (s == shown[g.Name + r + "," + c])
                    continue;
                changed = true;
                if (c == 1) sv.Label = s;
                else if (c == 2) sv.InitState = s;
                else if (c == g.Cols.Count - 1) sv.TransState = s;
                else sv.BirthState = s;
            }
            return changed;
        }

        public bool UpdateVPJ()
        {
            bool changed = Ip.SetVals();
            for (int r = 1; r < gridGS.Rows.Count; r++)
                if (Store(gridGS, r, Scene.gsfuncs[r - 1])) changed = true;
            for (int r = 1; r < gridPS.Rows.Count; r++)
                if (Store(gridPS, r, Scene.pops[(r - 1) / shownPS].psfuncs[(r - 1) % shownPS])) changed = true;
            for (int r = 1; r < gridIS.Rows.Count; r++)
                if (Store(gridIS, r, Scene.isfuncs[r - 1])) changed = true;
            // updateStateVars resizes the lists to the new counts and translates the functions;
            // its error text is shown and then reset to "OK".
            if (changed)
            {
                if (!Scene.updateStateVars())
                {
                    MessageBox.Show(Scene.vpj.v10Error, "Error");
                    Scene.vpj.v10Error = "OK";
                    return false;
                }
                FillGrids();
            }
            return true;
        }

        private void txt_Validating(object sender, CancelEventArgs e)
        {
            Scene.vpj.badValue = e.Cancel = !InputPage.ValidateTextBox((TextBox)sender);
        }

        private void txt_count_Validated(object sender, EventArgs e)
        {
            // A new count takes effect at once, so the grids show the new rows.
            UpdateVPJ();
        }
    }
}
