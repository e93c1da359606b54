/*
 * Wraps a SolidWorks equation manager COM object and turns its index-based equations into Equation
 * snapshots holding index, text, evaluated value, global flag, disabled flag and configuration
 * option. Most readers call EvaluateAll first so values are current, then walk indices 0 to
 * GetCount. Writes go back through SetEquation, which uses the snapshot's stored Index. Indices
 * are therefore only valid until equations are added or removed.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;

namespace SW_API {
    public class EquationMgr {
        /// <summary>
        /// Both the manager's Status and the return of SetEquationAndConfigurationOption equal this
        /// value on failure.
        /// </summary>
        private const int EquationStatusFailed = -1;

        SolidWorks.Interop.sldworks.EquationMgr _eqMgr;

        internal EquationMgr(SolidWorks.Interop.sldworks.EquationMgr eqMgr) {
            this._eqMgr = eqMgr;
        }

        public int Count {
            get {
                return _eqMgr.GetCount();
            }
        }

        public List<Equation> Equations {
            get {
                // Re-evaluating here means each call returns freshly computed values, at the cost
                // of a full evaluation per access.
                _eqMgr.EvaluateAll();

                List<Equation> equations = new List<Equation>();

                // Count calls GetCount on every loop test.
                for (int i = 0; i < Count; i++) {
                    equations.Add(new Equation(
                        i,
                        _eqMgr.get_Equation(i),
                        _eqMgr.Value[i],
                        _eqMgr.get_GlobalVariable(i),
                        _eqMgr.get_Disabled(i),
                        _eqMgr.GetConfigurationOption(i)));
                }


                return equations;
            }
        }

        public Dictionary<string, Equation> GetEquationsDictonary() {
            Dictionary<string, Equation> equations = new Dictionary<string, Equation>();
            _eqMgr.EvaluateAll();

            for (int i = 0; i < Count; i++) {
                Equation eq = new Equation(
                        i,
                        _eqMgr.get_Equation(i),
                        _eqMgr.Value[i],
                        _eqMgr.get_GlobalVariable(i),
                        _eqMgr.get_Disabled(i),
                        _eqMgr.GetConfigurationOption(i));

                // Equations whose parsed name is this marker are dropped with a warning rather
                // than keyed under it.
                if (eq.Name == "unrecognized name") {
                    SWLogger.Warn("Unrecognized equation not added to equation dictionary.");
                }
                else if (equations.ContainsKey(eq.Name)) {
                    SWLogger.Warn("Equation with the same name already exists in dictionary. Equation variable names should be unique!");
                }
                else {
                    equations.Add(eq.Name, eq);
                }
            }

            return equations;
        }

        /// <summary>
        /// Unlike the other readers this does not call EvaluateAll, so the value may be stale, and
        /// the index is passed on unchecked.
        /// </summary>
        public Equation GetEquation(int index) {
            return new Equation(index, _eqMgr.get_Equation(index), _eqMgr.Value[index], _eqMgr.get_GlobalVariable(index), _eqMgr.get_Disabled(index), _eqMgr.GetConfigurationOption(index));
        }

        public Equation GetGlobalVariable(string name) {
            _eqMgr.EvaluateAll();

            for (int i = 0; i < Count; i++) {
                // Only global variables are compared; the name match is case-sensitive and the
                // first match is returned, or null if none.
                if (_eqMgr.get_GlobalVariable(i)) {
                    Equation eq = new Equation(
                        i,
                        _eqMgr.get_Equation(i),
                        _eqMgr.Value[i],
                        _eqMgr.get_GlobalVariable(i),
                        _eqMgr.get_Disabled(i),
                        _eqMgr.GetConfigurationOption(i));

                    if (eq.Name.Equals(name))
                        return eq;
                }
            }
            return null;
        }

        public bool SetGlobalVariable(string name, string value, string unit) {
            // Goes through Equations, so all equations are re-evaluated, and Find matches any
            // equation by name before the global check below.
            Equation myNotch = this.Equations.Find(p => p.Name.Equals(name));

            if (myNotch == null)
                throw new SWAPIException("Global variable not found!");

            if (myNotch.GlobalVariable == false)
                throw new SWAPIException("Equation variable '" + name + "' is not global!");

            // Value and unit are joined with no separator, so "25" and "mm" give "25mm".
            myNotch.Value = value + unit;

            return SetEquation(myNotch);
        }

        public bool SetEquation(Equation eq, string[] configurationNames = null) {
            // Global variables are written with set_Equation and success is read from Status
            // afterwards; configurationNames is ignored on this path.
            if (eq.GlobalVariable) {
                _eqMgr.set_Equation(eq.Index, eq.FullEquation);
                return _eqMgr.Status != EquationStatusFailed;
            }

            // Only the specify-configuration option needs names; for other options
            // configurationNames is passed through as given, possibly null.
            if (eq.ConfigurationOption == (int)swInConfigurationOpts_e.swSpecifyConfiguration) {
                if (configurationNames is null || !configurationNames.Any()) {
                    throw new SWAPIException("Must specify configuration names for this equation configuration option.");
                }
            }

            return _eqMgr.SetEquationAndConfigurationOption(eq.Index, eq.FullEquation, eq.ConfigurationOption, configurationNames) != EquationStatusFailed;
        }

        public Dictionary<string, object> getValues() {
            Dictionary<string, object> values = new Dictionary<string, object>();

            _eqMgr.EvaluateAll();
            // Keys are the equation texts, so two equations with identical text make
            // Dictionary.Add throw.
            for (int i = 0; i < _eqMgr.GetCount(); i++) {
                values.Add(_eqMgr.get_Equation(i), _eqMgr.Value[i]);
            }

            return values;
        }
    }
}
