/*
 * Keeps a list of objects in an array that is replaced by a freshly copied one on every add or
 * delete, with null standing for empty.
 */
namespace Tool
{
	public class ObjArray
	{
		private object[] Items ;
        public int Length
        {
            get
            {
                if (Items == null)
                {
                    return 0;
                }
                else
                {
                    return Items.Length;
                }
            }
        }
		
		public ObjArray()
		{
			Items = null;
		}
		public void addItem(object item)
		{
			if( Items == null)
			{
				Items = new object[1];
				Items[0] = item;
			}
			else
			{
				// Each add copies every existing item, so adding n items one by one costs
				// quadratic time.
				object[] tmp = new object[Length+1];
				for(int i=0 ;i < Length; i++)
					tmp[i] = Items[i];
				tmp[Length] = item ;
				Items = tmp;
			}
		}

		public void deleteItem(int index)
		{
			if ( Items == null)
				return;
			// Removes one item by shifting the later ones down: deleting index 1 from [a,b,c]
			// leaves [a,c]. An out-of-range index changes nothing.
			if ( index >= 0 && index < Length && Length > 1 )
			{
				object[] newitems = new object[Length-1];
				for(int i=0 ;i < index; i++)
					newitems[i] = Items[i];
				for(int i= index+1 ; i < Length; i++)
					newitems[i-1] = Items[i];
				Items = newitems;
			}
			else
			{
				// Removing the only item returns the list to null, so Length becomes 0.
				if( index==0 && Length <= 1)
					Items = null;
			}
				
		}

		public object getItem(int index)
		{
			if( Items == null)
				return null;
			else
			{
				// Null is returned both for a bad index and for a stored null.
				if ( index >=0 && index < Length)
					return Items[index];
				else
					return null;
			}

		}

		public void clearAll()
		{
			Items = null ; 
		}
	}
}
