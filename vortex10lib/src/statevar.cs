/*
 * Holds a labelled state variable with up to three expression objects, for its initial value, its
 * transition and its value at birth. Each one is built by passing a formula string to the owning
 * Scenario's translateObject. A null string leaves that slot null. The overloads differ only in
 * which strings they forward to stateconstruct.
 */
using EvaluatorLibrary;

namespace vortex10lib
{
    public class statevar
    {
        public string Label;
        public object InitState;
        public object TransState;
        public object BirthState;
        public Scenario scene;

        public statevar(Scenario sc, string label, string initfuncstr, string transfuncstr, string birthfuncstr)
        {
            stateconstruct(sc, label, initfuncstr, transfuncstr, birthfuncstr);
        }
        public statevar(Scenario sc, string label, string initfuncstr, string transfuncstr)
        {
            stateconstruct(sc, label, initfuncstr, transfuncstr, null);
        }
        public statevar(Scenario sc, string label, string transfuncstr)
        {
            // The single formula is used for both the initial and the transition state, so a
            // variable given only a rule starts from that same rule.
            stateconstruct(sc, label, transfuncstr, transfuncstr, null);
        }
        public statevar(Scenario sc, string label)
        {
            stateconstruct(sc, label, null, null, null);
        }
        /// <summary>
        /// Copy constructor: it shares the Scenario reference but passes each expression slot
        /// through the scenario's copyObject.
        /// </summary>
        public statevar(statevar svar)
        {
            scene = svar.scene;
            Label = svar.Label;
            InitState = scene.copyObject(svar.InitState);
            TransState = scene.copyObject(svar.TransState);
            BirthState = scene.copyObject(svar.BirthState);
        }
        /// <summary>
        /// Create generic state variable with indicated number
        /// </summary>
        public statevar(Scenario sc, int sv)
        {
            // The label is built from the number, so 3 gives "StateVar3"; all expression slots
            // stay null.
            stateconstruct(sc, "StateVar" + sv.ToString(), null, null, null);
        }
        /// <summary>
        /// Every constructor except the copy constructor runs this. It can also be called again
        /// later to rebuild the variable in place.
        /// </summary>
        public void stateconstruct(Scenario sc, string label, string initfuncstr, string transfuncstr, string birthfuncstr)
        {
            scene = sc;
            Label = label;
            if (initfuncstr != null)
            {
                InitState = scene.translateObject(initfuncstr);
                
            }
            else
            {
                InitState = null;
            }
            if (transfuncstr != null)
            {
                TransState = scene.translateObject(transfuncstr);
            }
            else
            {
                TransState = null;
            }
            if (birthfuncstr != null)
            {
                BirthState = scene.translateObject(birthfuncstr);
            }
            else
            {
                BirthState = null;
            }
        }
    }

}
