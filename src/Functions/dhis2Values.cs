
/*
 * Declares a partial class whose shown part holds only an empty constructor.
 */
namespace belmedor.api.Belmedor.Functions
{
    public partial class dhis2Values
    {
        public dhis2Values()
        {

        }

    }
}
