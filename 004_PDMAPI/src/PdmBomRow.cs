using System;
using System.Collections.Generic;
using System.Linq;

using EPDM.Interop.epdm;

namespace PDM_API
{
    public class PdmBomRow
    {
        private IEdmBomCell _bomRow;
        private PdmFile _topBomFile;
 
        public PdmBomRow(IEdmBomCell bomRow, PdmFile topBomFile, IEnumerable<PdmBomColumn> columns)
        {
            _bomRow = bomRow;
            _topBomFile = topBomFile;
            Columns = columns;
        }

        public int ItemID
        {
            get
            {
                return _bomRow.GetItemID();
            }
        }

        public int TreeLevel
        {
            get
            {
                return _bomRow.GetTreeLevel();
            }
        }

        public string PathName
        {
            get
            {
                return _bomRow.GetPathName();
            }
        }

        public IEnumerable<PdmBomColumn> Columns { get; private set; }

        public int? FileId
        {
            get
            {
                var curCol = Columns.FirstOrDefault((c) => { return c.ColumnType == PdmBomColumn.SpecificFileColumnType; });
                if (curCol == null)
                {
                    return null;
                }
    
                return Convert.ToInt32(GetValue(curCol));
            }
        }

        public string Configuration
        {
            get
            {
                var cfg = Columns.First((c) => { return c.ColumnType == PdmBomColumn.ConfigurationNameColumnType; });
                return GetValue(cfg).ToString();
            }
        }

        public object GetValue(int ix)
        {
            var current = Columns.ElementAt(ix);
            return GetValue(current);
        }

        public object GetValue(PdmBomColumn columns)
        {
 
            object value;
            object computed;
            string strComputed;
            bool readOnly;
            this._bomRow.GetVar(columns.VariableID,
                (EdmBomColumnType)(columns.ColumnType),
                out value,
                out computed,
                out strComputed,
                out readOnly);
            

            return computed;
        }

       



        public override string ToString()
        {
            return base.ToString();
        }


    }
}
