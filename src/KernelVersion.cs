namespace SOLVEFEN.TimApi {
    using System.Text;

    /// <summary>
    /// This class holds kernel version information.
    /// </summary>
    public class KernelVersion {
        /// <summary>
        /// Both constructors fill this field and nothing changes it afterwards, so the type is
        /// fixed once the object exists.
        /// </summary>
        private int m_kernelType;
        private string m_kernelVersionValue;

        /// <summary>
        /// Returns the kernel type.
        /// </summary>
        public int KernelType {
            get {
                return m_kernelType;
            }
        }

        /// <summary>
        /// Returns the value kernel version.
        /// </summary>
        public string KernelVersionValue {
            get {
                return m_kernelVersionValue;
            }
        }

        /// <summary>
        /// Used when sending a request where kernel version is as string.
        /// </summary>
        /// <param name="type">The kernel type</param>
        /// <param name="value">The kernel version</param>
        public KernelVersion(int type, string value) {
            m_kernelType = type;
            m_kernelVersionValue = value;
        }

        /// <summary>
        /// Used when sending a request where kernel version is as int.
        /// </summary>
        /// <param name="type">The kernel type</param>
        /// <param name="value">The kernel version</param>
        public KernelVersion(int type, int value) {
            m_kernelType = type;
            // The int is stored as its decimal text, so a value of 42 reads back as "42".
            // KernelVersionValue is always a string, whichever constructor was used.
            m_kernelVersionValue = value.ToString();
        }

        /// <summary>
        /// Standard implementation of ToString().
        /// 
        /// Returns a string containing all members and their values.
        /// The names match the name of the properties.
        /// </summary>
        /// <returns>All properties with their values.</returns>
        public override string ToString() {
            // The prefix differs from the class name, so log searches must use this text.
            StringBuilder b = new StringBuilder("GalteDexKernelVersion(");

            b.Append("KernelType=");
            b.Append(m_kernelType);
            // The value is appended even when null or empty, which gives output like "Value=)".
            b.Append(" Value=" + m_kernelVersionValue);

            b.Append(")");
            return b.ToString();
        }

    }
}
