/*
 * Gives services a common base deriving from ChangeNotifier, adding nothing further.
 */
using UnityEngine;

namespace Service {
	public class BaseService : ChangeNotifier {

		public BaseService() {
		}
	}
}
