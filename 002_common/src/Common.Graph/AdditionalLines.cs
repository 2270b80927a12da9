/*
 * Holds extra horizontal and vertical line positions for a graph, with a separate list of pens for
 * each axis; nothing here draws or checks them.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace Common.Graph {
    public class AdditionalLines {

        #region Properties

        /// <summary>
        /// Starts as an empty list, so reading the property before any set never yields null.
        /// </summary>
        private List<double> additionalHorizontalLineList = new List<double>();
        /// <summary>
        /// The getter returns the stored list itself, so callers adding to it change this object;
        /// the setter replaces the whole list.
        /// </summary>
        public List<double> AdditionalHorizontalLines {
            get { return additionalHorizontalLineList; }
            set { additionalHorizontalLineList = value; }
        }

        private List<double> additionalVerticalLineList = new List<double>();
        public List<double> AdditionalVerticalLines {
            get { return additionalVerticalLineList; }
            set { additionalVerticalLineList = value; }
        }

        /// <summary>
        /// Nothing here ties a pen to a position or keeps this list's count equal to the positions
        /// list.
        /// </summary>
        private List<System.Drawing.Pen> additionalHorizontalLinesPenList = new List<System.Drawing.Pen>();
        public List<System.Drawing.Pen> AdditionalHorizontalLinesPens {
            get { return additionalHorizontalLinesPenList; }
            set { additionalHorizontalLinesPenList = value; }
        }

        private List<System.Drawing.Pen> additionalVerticalLinesPenList = new List<System.Drawing.Pen>();
        public List<System.Drawing.Pen> AdditionalVerticalLinesPens {
            get { return additionalVerticalLinesPenList; }
            set { additionalVerticalLinesPenList = value; }
        }
        #endregion

    }
}
