#!/usr/bin/env python3
"""Device stand-in: plays one power-control device (A1/A2/A3) for the device service (007 SocketService),
because no real device can be had here. Own code, written from the callers (CommandTextService,
RecvCheckService, DeviceStatusService.ToDeviceStatusEntity_A1/A2/A3, DeviceRecordService.GetChannelValueBy).

It connects to the server (retrying until it listens), sends the heartbeat (ASCII, e.g. A100002L) every
--heart seconds and, in work type A1 (auto upload), a status frame (97 79 ...) every auto-send interval,
built from its own state. It answers the commands CommandTextService builds by changing that state:
  97 96 id id | func | data length | type | power type (01 AC / 02 DC) | channel | data
  02 switch a channel, 03 interval, 04 time, 05 auto-send interval, 06 work type: echoed back
  01 status: the status frame; 13/14/15 interval/time/auto-send interval: 2 bytes; 16 work type: A1/A2
  AT+CSQ / AT+IMEI / AT+ICCID: text answers (+CSQ: 24,99 ...)
Status byte: the low bits are the inputs that are off (UI <= 100 V, DC <= 9 V; bit order as
DeviceRecordService.GetStatusListBy reads it); with any bit set the high half is A (the receive side
takes a status byte of 00 or A_).

    python3 stubs/DeviceStandIn/device.py --id 2 --type A1 --net L [--port 12022] [--heart 30]
"""
import argparse
import socket
import sys
import time

LAYOUT = {  # channels per type: AC count, DC count
    "A1": (4, 8),
    "A2": (2, 4),
    "A3": (0, 4),
}


class Device:
    def __init__(self, args):
        self.id = args.id
        self.type = args.type
        self.net = args.net
        self.ui, self.uo, self.dcin1, self.dcin2 = args.ui, args.uo, args.dcin1, args.dcin2
        ac_count, dc_count = LAYOUT[self.type]
        self.ac = [0] * ac_count
        self.dc = [0] * dc_count
        self.interval = {}  # (power type, channel) -> value
        self.time = {}
        self.auto_interval = args.auto
        self.work_type = 0xA1  # A1 auto upload, A2 answer mode
        self.csq = "24,99"
        self.imei = "86%013d" % self.id
        self.iccid = "8986%016d" % self.id

    def id_bytes(self):
        return [(self.id >> 8) & 0xFF, self.id & 0xFF]

    def heartbeat(self):
        return ("%s%05d%s" % (self.type, self.id, self.net)).encode("ascii")

    def status_frame(self, head):
        def volts(v):
            tenths = int(round(v * 10))
            return [(tenths >> 8) & 0xFF, tenths & 0xFF]

        ui_off, uo_off = self.ui <= 100, self.uo <= 100
        dc1_off, dc2_off = self.dcin1 <= 9, self.dcin2 <= 9
        if self.type == "A1":
            ac_bits = sum(on << (3 - i) for i, on in enumerate(self.ac))
            dc_bits = sum(on << (7 - i) for i, on in enumerate(self.dc))
            faults = ui_off << 3 | uo_off << 2 | dc1_off << 1 | dc2_off
            data = volts(self.ui) + volts(self.uo) + volts(self.dcin1) + volts(self.dcin2) + [ac_bits, dc_bits]
        elif self.type == "A2":
            bits = sum(on << (5 - i) for i, on in enumerate(self.ac)) + sum(on << (3 - i) for i, on in enumerate(self.dc))
            faults = ui_off << 1 | dc1_off
            data = volts(self.ui) + volts(self.dcin1) + [bits]
        else:
            bits = sum(on << (3 - i) for i, on in enumerate(self.dc))
            faults = int(dc1_off)
            data = volts(self.dcin1) + [bits]
        data.append(0xA0 | faults if faults else 0)
        return bytes([0x97, head] + self.id_bytes() + [0x01, len(data), int(self.type, 16), 0, 0] + data)

    def answer(self, frame):
        """The answer to one command, or None."""
        if frame[:3].upper() == b"AT+":
            cmd = frame.decode("ascii", "replace").strip().upper()
            value = {"AT+CSQ": ("CSQ", self.csq), "AT+IMEI": ("IMEI", self.imei), "AT+ICCID": ("ICCID", self.iccid)}.get(cmd)
            return ("\r\n+%s: %s\r\n\r\nOK\r\n" % value).encode("ascii") if value else None
        if len(frame) < 9 or frame[0] != 0x97 or list(frame[2:4]) != self.id_bytes():
            return None
        func, power_type, channel = frame[4], frame[7], frame[8]
        data = list(frame[9:])
        value = (data[0] << 8 | data[1]) if len(data) >= 2 else None
        channels = self.ac if power_type == 1 else self.dc
        key = (power_type, channel)
        head = list(frame[:4])
        if func == 0x01:
            return self.status_frame(0x96)
        if func == 0x02 and data and 1 <= channel <= len(channels):
            channels[channel - 1] = 1 if data[0] else 0
        elif func == 0x03 and value is not None:
            self.interval[key] = value
        elif func == 0x04 and value is not None:
            self.time[key] = value
        elif func == 0x05 and value is not None:
            self.auto_interval = value
        elif func == 0x06 and data and data[0] in (0xA1, 0xA2):
            self.work_type = data[0]
        elif func in (0x13, 0x14, 0x15):
            v = {0x13: self.interval.get(key, 0), 0x14: self.time.get(key, 0), 0x15: self.auto_interval}[func]
            return bytes(head + [func, 2, frame[6], power_type, channel, (v >> 8) & 0xFF, v & 0xFF])
        elif func == 0x16:
            return bytes(head + [func, 1, frame[6], 0, 0, self.work_type])
        else:
            return None
        self.show()
        return bytes(frame)  # a set command is echoed

    def show(self):
        log("state: AC %s DC %s interval %s time %s auto-send %ss work type %X" % (
            self.ac, self.dc, self.interval, self.time, self.auto_interval, self.work_type))


def log(text):
    print(time.strftime("%H:%M:%S ") + text, flush=True)


def hexstr(data):
    return " ".join("%02X" % b for b in data)


def run(dev, args):
    while True:
        try:
            sock = socket.create_connection((args.host, args.port), timeout=5)
        except OSError:
            time.sleep(2)
            continue
        log("connected to %s:%s as %s" % (args.host, args.port, dev.heartbeat().decode()))
        sock.settimeout(0.2)
        next_heart = next_status = time.time()
        next_status += 1
        try:
            while True:
                now = time.time()
                if now >= next_heart:
                    sock.sendall(dev.heartbeat())
                    log("heartbeat " + dev.heartbeat().decode())
                    next_heart = now + args.heart
                    time.sleep(0.3)  # a device sends one message per packet
                elif dev.work_type == 0xA1 and dev.auto_interval > 0 and now >= next_status:
                    frame = dev.status_frame(0x79)
                    sock.sendall(frame)
                    log("status " + hexstr(frame))
                    next_status = now + dev.auto_interval
                    time.sleep(0.3)
                try:
                    frame = sock.recv(2048)
                except socket.timeout:
                    continue
                if not frame:
                    break
                reply = dev.answer(frame)
                shown = frame.decode("ascii", "replace").strip() if frame[0] != 0x97 else hexstr(frame)
                log("recv %s -> %s" % (shown, "no answer" if reply is None else (hexstr(reply) if reply[0] == 0x97 else reply.decode().strip())))
                if reply is not None:
                    sock.sendall(reply)
        except OSError as ex:
            log("connection lost: %s" % ex)
        sock.close()
        time.sleep(2)


def main():
    p = argparse.ArgumentParser(description="device stand-in for the device service")
    p.add_argument("--host", default="127.0.0.1")
    p.add_argument("--port", type=int, default=12022)
    p.add_argument("--id", type=int, default=2, help="device number (decimal, 5 digits in the heartbeat)")
    p.add_argument("--type", default="A1", choices=sorted(LAYOUT))
    p.add_argument("--net", default="L", choices=["L", "C"], help="L wired, C WiFi")
    p.add_argument("--heart", type=float, default=30, help="seconds between heartbeats")
    p.add_argument("--auto", type=int, default=60, help="auto-send interval in seconds (work type A1)")
    p.add_argument("--ui", type=float, default=220.0)
    p.add_argument("--uo", type=float, default=220.0)
    p.add_argument("--dcin1", type=float, default=12.0)
    p.add_argument("--dcin2", type=float, default=12.0)
    args = p.parse_args()
    dev = Device(args)
    dev.show()
    try:
        run(dev, args)
    except KeyboardInterrupt:
        sys.exit(0)


if __name__ == "__main__":
    main()
