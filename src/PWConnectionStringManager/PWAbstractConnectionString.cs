/*
 * Defines a named connection string whose text a derived class supplies. The encode type is fixed
 * at construction and decides how the text is handed out: as plain text, or as the text XORed with
 * the session ID and turned into Base64. ConnectionStringDecoded undoes that encoding to give back
 * the plain text.
 */
namespace PWConnectionStringManager
{
    public enum ConnEncodeType
    {
        None,
        EncodeConnection
    }

    public abstract class PWAbstractConnectionString
    {
        private readonly string sessionID;
        private readonly ConnEncodeType connEncodeType;

        // The plain connection string, set by the derived class.
        protected string plainConnectionString;

        protected PWAbstractConnectionString(string name, string sessionID, ConnEncodeType connEncodeType)
        {
            Name = name;
            this.sessionID = sessionID;
            this.connEncodeType = connEncodeType;
        }

        public string Name { get; private set; }

        public string ConnectionString
        {
            get
            {
                return connEncodeType == ConnEncodeType.EncodeConnection
                    ? ExtendConnectionString.Encode(plainConnectionString, sessionID)
                    : plainConnectionString;
            }
        }

        public string ConnectionStringDecoded
        {
            get
            {
                // With encoding on, this encodes the plain string and then decodes it with the
                // same session ID. XOR with the same key bytes cancels out, so the result equals
                // plainConnectionString.
                return connEncodeType == ConnEncodeType.EncodeConnection
                    ? ExtendConnectionString.Decode(ConnectionString, sessionID)
                    : ConnectionString;
            }
        }
    }
}
