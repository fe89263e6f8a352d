/*
 * Wraps one integer, set only at construction and exposed read-only, as event data.
 */
namespace Com.Telmelor.Colorpickerview {
    public class ColorEventArgs : System.EventArgs {
        private int p0;

        public ColorEventArgs(int p0) => this.p0 = p0;

        public int P0 {
            get {
                return p0;
            }
        }
    }
}
