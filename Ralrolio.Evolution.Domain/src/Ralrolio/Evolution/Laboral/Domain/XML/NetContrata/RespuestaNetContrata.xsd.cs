/*
 * Defines an abstract base for service responses with msg, reason and error strings. It cannot be
 * created directly, only through a subclass, and each property is a plain accessor over a private
 * field with no checks.
 */
namespace Ralrolio.Evolution.Laboral.Domain.XML.NetContrata {

    public abstract class RespuestaNetContrataV1 {
		string msgField;

		string reasonField;

		string errorField;

		public string msg {
			get {
				return msgField;
			}
			set {
				msgField = value;
			}
		}

		public string reason {
			get {
				return reasonField;
			}
			set {
				reasonField = value;
			}
		}

		public string error {
			get {
				return errorField;
			}
			set {
				errorField = value;
			}
		}
	}
}
