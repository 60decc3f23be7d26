#!/usr/bin/env python3
"""Stand-in for the restaurant's online ordering site, which cannot be had here.

A small working replacement: it serves, on 127.0.0.1, only the pages and parameters that
prisatra's CNN sends, for the one restaurant named in orders_site.json. Its state is read from
that file at start and kept in memory; writes change it and later reads show them.
"""
import json
import os
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlparse
from xml.sax.saxutils import escape

with open(os.path.join(os.path.dirname(os.path.abspath(__file__)), "orders_site.json"), encoding="utf-8") as f:
    state = json.load(f)

PREFIX = "orders1.example"
MENU_FIELDS = ("menuname", "sort", "price", "model", "url", "cname", "scname", "sename",
               "status", "ishot", "description", "isLabel")


def xml(root, fields):
    return "<%s>%s</%s>" % (root, "".join("<%s>%s</%s>" % (k, escape(str(v)), k) for k, v in fields), root)


def order_xml(order):
    if order is None:
        return "<order></order>"
    printers = "".join("<printer>%s</printer>" % p for p in order["printers"])
    return "<order><orderid>%s</orderid><todaysid>%s</todaysid><printers>%s</printers></order>" % (
        order["orderid"], order["todaysid"], printers)


def set_menu(q):
    dish = state["menu"].get(q.get("id", ""))
    if dish is None:
        return "0"
    if q.get("op") == "delete":
        del state["menu"][q["id"]]
    else:
        dish.update((k, q[k]) for k in MENU_FIELDS if k in q)
    return "1"


def add_menu(q):
    if q.get("caid") not in state["categories"]:
        return "0"
    new_id = str(max([int(i) for i in state["menu"]] + [0]) + 1)
    state["menu"][new_id] = dict([("caid", q["caid"])] + [(k, q[k]) for k in MENU_FIELDS if k in q])
    return new_id


def set_info(q):
    names = {"showname": "name", "FuelCharge": "fuel_charge"}
    for k, v in q.items():
        if names.get(k, k) in state["info"]:
            state["info"][names.get(k, k)] = v
    return "1"


def set_free_dish(q):
    state["info"]["FreeDishPara"] = q.get("freedishpara", "")
    state["info"]["FreeCataNum"] = q.get("freecatanum", "")
    return "1"


def set_flag(name, value):
    state[name] = value
    return "1"


def answer(page, q):
    orders = state["orders"]
    last = int(q.get("lastorder") or 0)
    if page in ("getlastorderv2.php", "getordernextv2.php"):
        return order_xml(next((o for o in orders if o["orderid"] > last), None))
    if page == "getorderprev2.php":
        return order_xml(next((o for o in reversed(orders) if o["orderid"] < last), None))
    if page == "ceinvoicev2.php":
        return next((o["invoice"] for o in orders if str(o["orderid"]) == q.get("oID")), "")
    if page == "getprintsv2.php":
        return "<printers>%s</printers>" % "".join(xml("printer", p.items()) for p in state["printers"])
    if page == "getinfo.php":
        return xml("info", state["info"].items())
    if page == "ceplogon.php":
        user = state["user"]
        ok = q.get("email") == user["email"] and q.get("password") == user["password"]
        return xml("logon", [("result", "1" if ok else "0")])
    prefixed = {
        "systemstatus.php": lambda: state["online"],
        "openclose.php": lambda: set_flag("online", q.get("isonline", "")),
        "lunchstatus.php": lambda: state["lunchoff"],
        "lunchset.php": lambda: set_flag("lunchoff", q.get("lunchoff", "")),
        "setinfo.php": lambda: set_info(q),
        "setfreedish.php": lambda: set_free_dish(q),
        "addmenu.php": lambda: add_menu(q),
        "setmenu.php": lambda: set_menu(q),
        "setmenu2.php": lambda: set_menu(q),
    }
    if page in prefixed:
        return PREFIX + prefixed[page]()
    return None


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        url = urlparse(self.path)
        q = {k: v[0] for k, v in parse_qs(url.query, keep_blank_values=True).items()}
        page = url.path.rsplit("/", 1)[-1]
        body = answer(page, q) if q.get("name") == state["restaurant"] else ""
        if body is None:
            self.send_error(404)
            return
        data = body.encode("utf-8")
        self.send_response(200)
        self.send_header("Content-Type", "text/plain; charset=utf-8")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)


if __name__ == "__main__":
    ThreadingHTTPServer(("127.0.0.1", state["port"]), Handler).serve_forever()
