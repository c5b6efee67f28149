/* Stand-in for the CAN adapter library controlcan_cx.dll -- a test aid, not project code: the same
 * adapter stand-in as controlcan_zlg.c (see there), built as a second library with its own adapters. */
#include "controlcan_zlg.c"
