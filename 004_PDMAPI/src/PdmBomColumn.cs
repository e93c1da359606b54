using System;
using EPDM.Interop.epdm;

namespace PDM_API
{
    public class PdmBomColumn
    {
        internal const int ConfigurationNameColumnType = 21;
        internal const int SpecificFileColumnType = 23;

        private EdmBomColumn _bomColumn;
        public PdmBomColumn(EdmBomColumn bomColumn)
        {
            this._bomColumn = bomColumn;
        }

        public int ColumnID
        {
            get
            {
                return _bomColumn.mlColumnID ;
            }
        }

        public int ColumnType
        {
            get
            {
                return (int)_bomColumn.meType ;
            }
        }

        public int VariableID
        {
            get
            {
                return _bomColumn.mlVariableID ;
            }
        }

        public int VariableType
        {
            get
            {
                return _bomColumn.mlVariableType ;
            }
        }

        public int Flags
        {
            get
            {
                return _bomColumn.mlFlags ;
            }
        }

        public string Caption
        {
            get
            {
                return _bomColumn.mbsCaption ;
            }
        }

        public int Width
        {
            get
            {
                return _bomColumn.mlWidth ;
            }
        }
    }
}
