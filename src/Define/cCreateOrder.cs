/*
 * Plain record of product codes, location text and counts; the production-order form fills it from
 * a lookup, then sets lotNo and hisNum before printing.
 */
namespace Define
{
	public class cCreateOrder : baseStruct
	{
		public string proCode;
		public string proType;
		public string proName;
		public string flagCode;
		public string apartCode;
		public string manuCode;
		public string reserved;
		public string ware;
		public string house;
		public int inCase;
		public int inWare;
		public int stdInWare;
		public string lotNo;
		public int hisNum;

		public cCreateOrder()
		{
		}
	}
}
