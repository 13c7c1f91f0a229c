// Namespaces of agsXMPP that 001 imports without using a type from them (vcard, chat states, MAM, offline, MUC admin …).
namespace agsXMPP.Net { internal class Imported { } }
namespace agsXMPP.Net.Certificate { internal class Imported { } }
namespace agsXMPP.protocol.Base { internal class Imported { } }
namespace agsXMPP.protocol.extensions.chatstates { internal class Imported { } }
namespace agsXMPP.protocol.extensions.muc { internal class Imported { } }
namespace agsXMPP.protocol.iq.vcard { internal class Imported { } }
namespace agsXMPP.protocol.service.mam { internal class Imported { } }
namespace agsXMPP.protocol.x.offline { internal class Imported { } }
namespace agsXMPP.protocol.x.muc.iq.admin { internal class Imported { } }
