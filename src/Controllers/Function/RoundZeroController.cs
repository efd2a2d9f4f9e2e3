/*
 * Rounds a number to a whole value with exact halves going toward zero. It returns the input, the
 * rounded value and the adjustment needed to reach it.
 */
using belmedor.api.Belmedor.Functions;
using belmedor.api.Belmedor.Helpers;
using System;
using System.Web.Http;

namespace belmedor.api.Belmedor.Controllers.Function
{
    public class RoundZeroController : ApiController
    {
        [HttpGet]
        [Route("api/RoundZero")]
        public IHttpActionResult Get(double numbers)
        {
            double x, CarryValue;
           

              x = Math.Abs(numbers);

              CarryValue = Math.Truncate(x);

              // Only a fraction strictly above 0.5 rounds up. For example, 2.5 stays 2 and 2.6
              // becomes 3, while -2.6 is rounded as 2.6 and then negated to -3.
              if ((x - CarryValue) > 0.5)
              {
                 CarryValue = CarryValue + 1;
              }

              if (numbers < 0)
              {
                 CarryValue= -CarryValue;
            }


            numbers_value values = new numbers_value();
            values.numbers = numbers ; 
            values.return_value = CarryValue;
            // The adjustment is the rounded value minus the input, rounded to two places. For 2.3
            // it is 2 - 2.3 = -0.3.
            values.roundvalue = Math.Round(Convert.ToDecimal( CarryValue - numbers),2);

            return Ok(new
            {
                values
            });
        }

        public class numbers_value
        {
            public double numbers { get; set; }
            public decimal roundvalue { get; set; }
            public double return_value { get; set; }


        }
    }
}
